/*
 * Compares the attributes of an older and a current version of an element and returns one
 * ChangeElementAction per attribute that was removed, changed or added. Every action refers to the
 * current element.
 */
using System;
using System.Collections.Generic;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.XmlDifference.Model;

namespace Ixvetia.XmlModel.XmlDifference.Service
{
    /// <summary>
    /// This service class handles the difference calculation between two xml element's attributes.
    /// </summary>
    public class AttributeDiffService
    {
        public List<ChangeElementAction> GetChanges(IXmlElement oldXmlElement, IXmlElement currentXmlElement)
        {
            List<ChangeElementAction> changeElementActions = new List<ChangeElementAction>();

            // Covers attributes that are missing from the current element or whose values differ
            // by ordinal comparison.
            foreach (IXmlAttribute xmlAttribute in oldXmlElement.Attributes)
            {
                if (!currentXmlElement.HasAttribute(xmlAttribute.Name) || !String.Equals(xmlAttribute.Value, currentXmlElement.GetAttribute(xmlAttribute.Name, false)))
                {
                    changeElementActions.Add(new ChangeElementAction
                    {
                        Attribute = xmlAttribute.Name,
                        Element = currentXmlElement,
                        OldValue = xmlAttribute.Value,
                        NewValue = currentXmlElement.GetAttribute(xmlAttribute.Name, false)
                    });
                }
            }

            // Only attributes that are absent from the old element are added here, with OldValue
            // set to null.
            foreach (IXmlAttribute xmlAttribute in currentXmlElement.Attributes)
            {
                if (!oldXmlElement.HasAttribute(xmlAttribute.Name))
                {
                    changeElementActions.Add(new ChangeElementAction
                    {
                        Attribute = xmlAttribute.Name,
                        Element = currentXmlElement,
                        OldValue = null,
                        NewValue = currentXmlElement.GetAttribute(xmlAttribute.Name, false)
                    });
                }
            }

            // Example: old {a=1, b=2} and current {a=1, b=3, c=4} give b 2→3 and then c null→4.
            // Identical elements give an empty list.
            return changeElementActions;
        }
    }
}
