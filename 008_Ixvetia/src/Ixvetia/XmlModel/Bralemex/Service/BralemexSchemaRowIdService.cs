/*
 * Assigns sequential rowId attributes across an XML tree, using the XSD model to decide which
 * elements need one, and checks an existing tree for rowId problems. GenerateRowIdsRecursive walks
 * the tree depth-first in document order, threading one counter through the recursion. It numbers
 * each element whose schema declares rowId and that has no search-resource children.
 * Search-resource children receive their grandparent's rowId instead. The checking method runs a
 * private collector twice with different filters. It then returns three lists: numberable nodes
 * lacking a rowId, pairs sharing a rowId, and resources whose rowId differs from their
 * grandparent's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class BralemexSchemaRowIdService
    {
        /// <summary>
        /// Will recursivley generate Row Ids for every relevant node. Elements with a rowId attribute in the xsd but no resource children are relevant.
        /// For Search Resources: Will have their grandparents Id.
        /// If an Element has resource children or does not have any relevant xsd attributes, the rowId gets deleted
        /// </summary>
        /// <param name="xsdModel">The xsdModel</param>
        /// <param name="xmlElement">The xmlElemen, should be the document element</param>
        /// <param name="currentRowId">The current row id number</param>
        /// <returns>The last rowId number</returns>
        public int GenerateRowIdsRecursive(IXsdModelBase xsdModel, IXmlElement xmlElement, int currentRowId = 0)
        {
            // The schema element must resolve for every visited node, since its Attributes are
            // read without a null check.
            var currentSchemaElement = xsdModel.GetSchemaElementFromNode(xmlElement);
            var hasRelevantXsdAttributes = currentSchemaElement.Attributes.Where(x => x.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_ROWID)).Count() > 0;

            if (hasRelevantXsdAttributes && xmlElement.Children.Count(o => o.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE)) <= 0)
            {
                // Post-increment gives this element the current value and then advances the
                // counter. Starting at 0, the first numbered element gets "0" and the next gets
                // "1".
                xmlElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, currentRowId++.ToString() ,false);
            }
            else
            {
                // Clears any stale rowId so elements that no longer qualify do not keep an old
                // number.
                xmlElement.RemoveAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID);
            }

            foreach (var child in xmlElement.Children)
            {
                if (child.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))
                {
                    // xmlElement's parent is the resource's grandparent. That grandparent was
                    // visited earlier in this pre-order walk, so its rowId already reflects this
                    // pass.
                    var parent = xmlElement.Parent;
                    if (parent != null && !string.IsNullOrEmpty(parent.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, false)))
                    {
                        child.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, parent.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID,false), false);
                    }
                    else
                    {
                        child.RemoveAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID);
                    }
                }
                else
                {
                    // Resource children are never recursed into. The returned value is the next
                    // unused number, so three numbered elements starting from 0 return 3.
                    currentRowId = GenerateRowIdsRecursive(xsdModel, child, currentRowId);
                }

            }

            return currentRowId;
        }


        /// <summary>
        /// Every call appends to one shared list, so the recursive calls' return values can be
        /// ignored. With hasMultiple false, each element whose schema declares rowId is collected.
        /// With true, elements that have search-resource children are also excluded.
        /// </summary>
        private List<IXmlElement> GetRelevantRowIdNodesRecursive(IXsdModelBase xsdModel, IXmlElement xmlElement,bool hasMultiple, List<IXmlElement> relevantRowIdNodes = null)
        {
            if (relevantRowIdNodes == null)
            {
                relevantRowIdNodes = new List<IXmlElement>();
            }

            bool currentElementHasChildren = xmlElement.Children.Count(o => o.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE)) > 0;
            var currentSchemaElement = xsdModel.GetSchemaElementFromNode(xmlElement);
            bool hasRelevantXsdAttributes = currentSchemaElement.Attributes.Where(x => x.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_ROWID) && (hasMultiple == false || currentElementHasChildren == false)).Count() > 0;
            if (hasRelevantXsdAttributes)
            {
                relevantRowIdNodes.Add(xmlElement);
            }

            // Children are copied with ToList before recursing.
            xmlElement.Children.ToList().ForEach(child => GetRelevantRowIdNodesRecursive(xsdModel, child, hasMultiple, relevantRowIdNodes));

            return relevantRowIdNodes;
        }

        public Tuple<List<IXmlElement>, List<Tuple<IXmlElement, IXmlElement>>, List<IXmlElement>> GetMissingAndMultipleRowIdsAndWrongResourceIdsRecursive(IXsdModelBase xsdModel, IXmlElement documentElement)
        {
            var nodesWithoutRowIds = GetRelevantRowIdNodesRecursive(xsdModel, documentElement, false);
            // This set matches the elements GenerateRowIdsRecursive would number.
            var nodesWithMultipleRowIds = GetRelevantRowIdNodesRecursive(xsdModel, documentElement, true); ;
            var twoNodeWithSameRowIds = new List<Tuple<IXmlElement, IXmlElement>>();
            // Compares every pair i<j, ignoring resources and empty rowIds. Values are trimmed, so
            // "4" and " 4" count as equal. Three nodes sharing one rowId produce three pairs.
            for (int i = 0; i < nodesWithoutRowIds.Count; i++)
            {
                for (int j = i + 1; j < nodesWithoutRowIds.Count; j++)
                {
                    var firstNode = nodesWithoutRowIds[i];
                    var secondNode = nodesWithoutRowIds[j];
                    if (!firstNode.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE) &&
                        !secondNode.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE) &&
                        !string.IsNullOrEmpty(firstNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, false)) &&
                        !string.IsNullOrEmpty(secondNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, false)) &&
                        firstNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, false)
                        .Trim().Equals(secondNode.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, false).Trim()))
                    {
                        twoNodeWithSameRowIds.Add(new Tuple<IXmlElement, IXmlElement>(firstNode, secondNode));
                    }
                }
            }

            // A resource is reported when it has no grandparent or when its rowId is not exactly
            // equal to the grandparent's.
            var wrongResourceRowIds = nodesWithoutRowIds.Where(x => x.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE) && (x.GrandParent == null || x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, false).Equals(x.GrandParent.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, false)) == false)).ToList();

            // Item1 holds only the numberable nodes whose rowId is empty.
            return new Tuple<List<IXmlElement>, List<Tuple<IXmlElement, IXmlElement>>, List<IXmlElement>>(nodesWithMultipleRowIds.Where(x => string.IsNullOrEmpty(x.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ROWID, false))).ToList(), twoNodeWithSameRowIds, wrongResourceRowIds);
        }
    }
}
