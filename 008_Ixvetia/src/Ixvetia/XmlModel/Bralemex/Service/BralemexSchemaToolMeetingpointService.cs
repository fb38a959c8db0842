/*
 * Fills a meeting-point tool element with symbol children, each holding an image, an external call
 * id and X and Y pixel offsets. AddDefaultMeetingpoints writes four entries and
 * AddEmergencyMeetingpoints nineteen, all through AddMeetingPoint. AddMeetingPoint reuses the
 * first child that lacks a symbol image and adds a new child only when none is left. A child given
 * a non-empty image is not picked again, so each call in a sequence fills a blank or new slot, and
 * the call order decides which child gets which values.
 */
using Ixvetia.Globalisation;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using System.Linq;
using System.Xml.Serialization;
using Payloads;
using static Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants;
namespace Ixvetia.XmlModel.Bralemex.Service;
public class BralemexSchemaToolMeetingpointService
{
    #region service
    public bool IsToolMeetingpoint(IXmlElement? element)
    {
        return string.Equals(element?.Name, ELEMENT_SEARCH_TOOL_MEETINGPOINT);
    }

    public void AddDefaultMeetingpoints(IProjectConfiguration projectConfig, IXmlElement toolElement)
    {
        // Each default entry passes its own offsets; the first two pass one value for both X and
        // Y, and the last two pass separate values.
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.GV(), PayloadDecoder.Gv(), PayloadDecoder.GW(), PayloadDecoder.GW());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.Gw(), PayloadDecoder.GX(), PayloadDecoder.Gx(), PayloadDecoder.Gx());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.GY(), PayloadDecoder.Gy(), PayloadDecoder.GZ(), PayloadDecoder.Gz());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gA(), PayloadDecoder.ga(), PayloadDecoder.gB(), PayloadDecoder.gb());
    }

    public void AddEmergencyMeetingpoints(IProjectConfiguration projectConfig, IXmlElement toolElement)
    {
        // Every emergency entry passes the same decoded value for both offsets; only the image and
        // the call id differ between entries.
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gC(), PayloadDecoder.gc(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gd(), PayloadDecoder.gE(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.ge(), PayloadDecoder.gF(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gf(), PayloadDecoder.gG(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gg(), PayloadDecoder.gH(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gh(), PayloadDecoder.gI(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gi(), PayloadDecoder.gJ(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gj(), PayloadDecoder.gK(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gk(), PayloadDecoder.gL(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gl(), PayloadDecoder.gM(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gm(), PayloadDecoder.gN(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gn(), PayloadDecoder.gO(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.go(), PayloadDecoder.gP(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gp(), PayloadDecoder.gQ(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gq(), PayloadDecoder.gR(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gr(), PayloadDecoder.gS(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gs(), PayloadDecoder.gT(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gt(), PayloadDecoder.gU(), PayloadDecoder.gD(), PayloadDecoder.gD());
        AddMeetingPoint(projectConfig, toolElement, PayloadDecoder.gu(), PayloadDecoder.gV(), PayloadDecoder.gD(), PayloadDecoder.gD());
    }

    private IXmlElement AddMeetingPoint(IProjectConfiguration projectConfiguration, IXmlElement toolElement, string symbolImage, string callId, string offsetX, string offsetY)
    {
        // Any child without the image attribute, or with an empty one, qualifies whatever its
        // element name, so a blank child of another kind can be filled here.
        var ele = toolElement.Children.FirstOrDefault(x => !x.HasAttribute(ATTRIBUTE_MEETINGPTSYMIMAGE) || string.IsNullOrEmpty(x.GetAttribute(ATTRIBUTE_MEETINGPTSYMIMAGE, false)));
        if (ele is null)
        {
            // When no blank child exists, a new ELEMENT_SEARCH_MEETINGPTSYM child is added under
            // the tool through the project's schema with ProjectconfigurationType.WOProject.
            ele = projectConfiguration.BralemexSchema.AddElementToParent(projectConfiguration.XmlModel, ELEMENT_SEARCH_MEETINGPTSYM, toolElement, true, ProjectconfigurationType.WOProject, false);
        }
        // All four attributes are written even on a reused child, replacing any call id or offsets
        // it already had.
        ele.SetAttribute(ATTRIBUTE_MEETINGPTSYMIMAGE, symbolImage, false);
        ele.SetAttribute(ATTRIBUTE_EXTCALLID, callId, false);
        ele.SetAttribute(ATTRIBUTE_MP_OFFSET_X_PX, offsetX, false);
        ele.SetAttribute(ATTRIBUTE_MP_OFFSET_Y_PX, offsetY, false);
        return ele;
    }
    #endregion service
}
