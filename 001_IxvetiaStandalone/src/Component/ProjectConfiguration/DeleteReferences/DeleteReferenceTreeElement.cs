/*
 * Models one node of a tree used to decide what happens to references when elements are deleted.
 * Each node wraps an XML tree element, can hold one referencing schema attribute, and keeps its
 * child nodes and its parent node. Selection has three states: true deletes the element, null
 * deletes only the attribute, and false keeps it, optionally with a replacement key taken from
 * AllowedKeysFiltered. A definite selection is pushed down through SetAllChildren and then through
 * each child's own setter. CheckParentForSame then recomputes IsChildrenSame up the parent chain,
 * and the choice is reported to the owning DeleteReferencesViewModel. Replacement keys load lazily
 * on a background task, and results and child removals are marshalled to the UI thread through
 * DispatcherHelper.
 */
using log4net;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Model.SimpleType;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XmlModel.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences
{
    public class DeleteReferenceTreeElement : GlobalisedScreen
    {
        /// <summary>
        /// Logger instance created per node through the shared adapter type.
        /// </summary>
        private readonly ILog _Logger = new DefaultLoggerAdapter<DeleteReferenceTreeElement>();

        private DeleteReferencesViewModel _DeleteReferenceViewModel;
        private DeleteReferenceTreeElement _ParentElement;
        private AttributeNodeBase _Attribute;
        private bool _isLoading;
        /// <summary>
        /// Holds every candidate collected by the last SetAllowedKeys run, before targets queued
        /// for deletion are filtered out.
        /// </summary>
        private List<MultiProjectNamedReferencedKeyRefTarget> _AllowedKeys;
        /// <summary>
        /// Stays null until the first load finishes; AllowedKeysFiltered uses that null to start
        /// loading.
        /// </summary>
        private List<MultiProjectNamedReferencedKeyRefTarget> _allowedKeysFiltered;
        private MultiProjectNamedReferencedKeyRefTarget _SelectedAllowedKey;
        /// <summary>
        /// Guards against starting a second load while one runs; it is reset only in the UI-thread
        /// callback that publishes the result.
        /// </summary>
        private bool _isLoadingAllowedKeys;
        /// <summary>
        /// Three states: true means delete the element, null means delete only the attribute, false
        /// means keep it. Every node starts as false.
        /// </summary>
        private bool? _IsSelected = false;
        private bool _IsAttributeDeletable;
        /// <summary>
        /// Set by CheckParentForSame; SelectClicked acts only when this is false.
        /// </summary>
        private bool _IsChildrenSame = true;

        public DeleteReferenceTreeElement(DeleteReferencesViewModel deleteReferenceViewModel, bool isReferenceElement, XmlTreeModelElement element, string attributeName, DeleteReferenceTreeElement parent)
        {
            // Resolved only for reference elements by comparing schema attribute names with
            // attributeName, and the first match wins. If nothing matches, the value is null,
            // which makes _IsAttributeDeletable false and skips key loading.
            this._Attribute = isReferenceElement ? element.SchemaElement.Attributes.Where(a => a.GetName().Equals(attributeName)).FirstOrDefault() : null;
            // The attribute can be removed on its own only when the schema does not mark its use
            // as Required. For example, an optional reference attribute gives true.
            this._IsAttributeDeletable = this._Attribute != null && this._Attribute.Use != AttributeUse.Required;
            this._DeleteReferenceViewModel = deleteReferenceViewModel;
            this.IsReferenceElement = isReferenceElement;
            this.Element = element;
            this._ParentElement = parent;
            this.Children = new List<DeleteReferenceTreeElement>();
            // A set, so adding the same referencing element twice counts once in
            // HasThisOrChildrenReferencingElements.
            this.ReferencingElements = new HashSet<XmlTreeModelElement>();
        }

        public HashSet<XmlTreeModelElement> ReferencingElements { get; set; }
        /// <summary>
        /// True if this node is marked for element deletion, has referencing elements of its own,
        /// or any descendant does. It recurses over the whole subtree and drives pruning in
        /// RemoveChildrenWithoutReferencingElements.
        /// </summary>
        public bool HasThisOrChildrenReferencingElements
        {
            get
            {
                if (IsSelected == true || ReferencingElements.Count > 0)
                {
                    return true;
                }
                else
                {
                    return this.Children.Any(c => c.HasThisOrChildrenReferencingElements);
                }
            }
        }

        /// <summary>
        /// Fixed at construction; null for non-reference nodes or when no schema attribute matched.
        /// </summary>
        public AttributeNodeBase Attribute
        {
            get
            {
                return this._Attribute;
            }
        }

        public void ClearReferencingElements()
        {
            this.ReferencingElements.Clear();

            // Recurses over a snapshot, so every descendant's set is emptied.
            this.Children.ToList().ForEach(c => c.ClearReferencingElements());
        }

        public void RefreshChildren()
        {
            // Children are refreshed first, so notifications go from the leaves upward; each node
            // posts its own notification to the UI thread.
            this.Children.ToList().ForEach(c => c.RefreshChildren());
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                this.NotifyOfPropertyChange(() => this.Children);
                this.NotifyOfPropertyChange(() => this.FilteredChildren);
            });
        }

        /// <summary>
        /// Decides what the view shows below this node. A node selected for deletion shows nothing,
        /// since its subtree goes with it. A non-reference node that is itself deletable hides its
        /// children unless some child is a reference element or has visible children. For example,
        /// a deletable container with two plain children whose FilteredChildren are empty shows
        /// none.
        /// </summary>
        private List<DeleteReferenceTreeElement> GetFilteredChildren()
        {
            if (this.IsSelected == true)
            {
                return new List<DeleteReferenceTreeElement>();
            }

            // IsDeletable runs a schema validation, and the short-circuit skips it for reference
            // elements.
            if (!IsReferenceElement && IsDeletable)
            {

                bool hasChildsWithReferencingElements = false;
                foreach (var child in Children)
                {
                    // Reading child.FilteredChildren recurses, so the check walks depth-first
                    // until the first child that qualifies.
                    if (child.IsReferenceElement || child.FilteredChildren.Count > 0)
                    {
                        hasChildsWithReferencingElements = true;
                        break;
                    }
                }

                if (!hasChildsWithReferencingElements)
                {
                    return new List<DeleteReferenceTreeElement>();
                }
            }

            return this.Children.ToList();
        }

        public bool IsLoading
        {
            get
            {
                return this._isLoading;
            }
            set
            {
                this._isLoading = value;
                this.NotifyOfPropertyChange(() => this.IsLoading);
            }
        }

        /// <summary>
        /// The first read while no result exists starts SetAllowedKeys without awaiting it and
        /// returns an empty list. When loading completes, the private setter raises the change so
        /// bindings read again.
        /// </summary>
        public List<MultiProjectNamedReferencedKeyRefTarget> AllowedKeysFiltered
        {
            get
            {
                if (this._allowedKeysFiltered == null)
                {
                    // check for first load.
                    SetAllowedKeys();
                    return new List<MultiProjectNamedReferencedKeyRefTarget>();
                }

                return this._allowedKeysFiltered;
            }
            private set
            {
                this._allowedKeysFiltered = value;
                this.NotifyOfPropertyChange(() => this.AllowedKeysFiltered);
            }
        }

        /// <summary>
        /// Runs on a thread-pool task. Candidates are collected only when the attribute's
        /// restriction is SchemaRestrictionReferenceKeys; otherwise the list stays empty. Each
        /// target reported by GetReferencesDoAction gets a display name and is wrapped with the
        /// project id, then the filtered result is published on the UI thread.
        /// </summary>
        private async Task SetAllowedKeys()
        {
            if (this._isLoadingAllowedKeys)
            {
                return;
            }

            this._isLoadingAllowedKeys = true;
            // Set through the property so the view sees loading start before the background work
            // begins.
            this.IsLoading = true;

            await Task.Factory.StartNew(() =>
            {
                this._AllowedKeys = new List<MultiProjectNamedReferencedKeyRefTarget>();

                // only set allowedKeys when it is a reference attribute
                if (this._Attribute?.Restriction is SchemaRestrictionReferenceKeys)
                {
                    this._DeleteReferenceViewModel.ProjectConfiguration.XmlModel.GetReferencesDoAction(new List<Tuple<IXmlElement, AttributeNodeBase>> { new Tuple<IXmlElement, AttributeNodeBase>(this.Element.Element, this.Attribute) },
                        (targetSchemaAttribute, keyRefTarget) =>
                        {
                            // Fallback name built from the target attribute name; it is kept when
                            // no schema attribute was found for the target.
                            string KeyName = string.Format("SCHEMAATTRIBUTE_FOR_ATTRIBUTE_{0}_NOT_FOUND", keyRefTarget.TargetAttribute.Name);
                            if (targetSchemaAttribute != null)
                            {
                                // The cache belongs to the view model and is shared by every node,
                                // so access is locked. Each target element's name is generated
                                // once and reused by later nodes.
                                lock (this._DeleteReferenceViewModel.KeyNameCache)
                                {
                                    if (this._DeleteReferenceViewModel.KeyNameCache.ContainsKey(keyRefTarget.TargetElement))
                                    {
                                        KeyName = this._DeleteReferenceViewModel.KeyNameCache[keyRefTarget.TargetElement];
                                    }
                                    else
                                    {
                                        // The name depends on the project configuration, the
                                        // target element, the UI language and the project
                                        // language.
                                        KeyName =
                                            this.Element.ProjectConfig.BralemexSchema.GenerateKeyName(this.Element.ProjectConfig,
                                                                                                 keyRefTarget.TargetElement,
                                                                                                 GlobalisationSettings.Instance.Language,
                                                                                                 this._DeleteReferenceViewModel.ConfigurationProfile.ProjectLanguage);
                                        this._DeleteReferenceViewModel.KeyNameCache.Add(keyRefTarget.TargetElement, KeyName);
                                    }
                                }
                            }

                            MultiProjectNamedReferencedKeyRefTarget v = new MultiProjectNamedReferencedKeyRefTarget(this.Element.ProjectConfig.WOProjectID, KeyName, keyRefTarget);
                            this._AllowedKeys.Add(v);
                        });

                }
                // Keeps only keys whose target element fails IsTargetElementOrItsParentThis for
                // every element in the view model's ElementsToDelete.
                var result = this._AllowedKeys.Where(a => !IsElementDeleteElementOrChildren(a.TargetElement)).ToList();

                // All three fields are reset together on the UI thread, so the loading guard stays
                // set until the result is visible.
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                {
                    this.AllowedKeysFiltered = result;
                    this.IsLoading = false;
                    this._isLoadingAllowedKeys = false;
                });
            });
        }
        private bool IsElementDeleteElementOrChildren(IXmlElement targetElement)
        {
            // Works over a snapshot of ElementsToDelete taken at call time.
            return this._DeleteReferenceViewModel.ElementsToDelete.ToList().Select(a => a.Element).Any(e => e.IsTargetElementOrItsParentThis(targetElement));

        }

        /// <summary>
        /// Removes, on the UI thread, direct children whose subtree is neither selected nor
        /// referenced, then recurses into every child. Removed children are recursed into as well,
        /// because the loop runs over a snapshot.
        /// </summary>
        public void RemoveChildrenWithoutReferencingElements()
        {
            this.Children.ToList().ForEach(c =>
            {
                var name = c.Name;
                if (!c.HasThisOrChildrenReferencingElements)
                {
                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                    {
                        this.Children.Remove(c);
                    });
                }

                c.RemoveChildrenWithoutReferencingElements();
            });
        }

        /// <summary>
        /// Changing the key also refreshes the view model's AdditionalElementsToDeleteNrText.
        /// Through UpdateSelected it refreshes this node's state properties, so StateTooltip
        /// switches to the key-change text while the state is false.
        /// </summary>
        public MultiProjectNamedReferencedKeyRefTarget SelectedAllowedKey
        {
            get
            {
                return _SelectedAllowedKey;
            }
            set
            {
                _SelectedAllowedKey = value;

                this._DeleteReferenceViewModel.NotifyOfPropertyChange(() => this._DeleteReferenceViewModel.AdditionalElementsToDeleteNrText);
                this.NotifyOfPropertyChange(() => SelectedAllowedKey);

                UpdateSelected();
            }
        }
        /// <summary>
        /// A replacement key can be picked only while the node is kept, meaning the state is false;
        /// true and null both disable it.
        /// </summary>
        public bool IsKeyValueChangeable
        {
            get
            {
                return this.IsSelected == false;
            }
        }

        /// <summary>
        /// Marks the node for deletion only when its subtree is mixed; when IsChildrenSame is true,
        /// nothing changes here.
        /// </summary>
        public void SelectClicked()
        {
            if (!this.IsChildrenSame)
            {
                this.IsSelected = true;
            }

        }

        public bool IsReferenceElement { get; set; }

        public bool IsAttributeDeletable
        {
            get
            {
                return this._IsAttributeDeletable;
            }
        }

        /// <summary>
        /// The top node is never deletable. Otherwise the getter builds a shallow clone of the XML
        /// parent, passing the selected sibling nodes and this node to CloneNodeAndNextChilds. It
        /// re-adds shallow clones of the remaining children and each possible resource element,
        /// then validates the clone. The result is recomputed on every read, and it is true when
        /// the XML element has no parent.
        /// </summary>
        public bool IsDeletable
        {
            get
            {
                // when parent is null delete not posible due it is top element
                if (_ParentElement == null)
                {
                    return false;
                }

                bool isDeletable = true;
                if (this.Element.Element.Parent != null && _ParentElement != null)
                {
                    var name = Element.Element.Name;

                    var clonedParenNode = Element?.Element?.Parent?.CloneNode(false).CloneNodeAndNextChilds(_ParentElement.Children.Where(c => c.IsSelected == true || c == this).Select(e => e.Element.Element).ToList());

                    if (_ParentElement != null)
                    {
                        // XML children of the parent node's element; the selected siblings and
                        // this node are removed next, so only the elements that stay remain.
                        var list = _ParentElement.Element.Children.Select(c => c.Element).ToList();
                        _ParentElement.Children.Where(c => c.IsSelected == true || c == this).ToList().ForEach(selected => list.Remove(selected.Element.Element));
                        foreach (IXmlElement n in list)
                        {
                            clonedParenNode.AddChildElement((n).CloneNode(false));
                        }

                    }

                    // Resource names that can be added to the clone. Each one is appended at
                    // position Count + 1, with ids from GetNewGeneratedId, before validation.
                    var newNames = new BralemexSchemaResourceService().GetPossibleResourceNames(this._DeleteReferenceViewModel.ProjectConfiguration.XsdModel, clonedParenNode, Element.Element.Parent).Select(q => q.Name).ToList();
                    foreach (var n in newNames)
                    {
                        this._DeleteReferenceViewModel.ProjectConfiguration.XmlModel.AddElementToParent(n, clonedParenNode, clonedParenNode.Children.Count() + 1, false, new System.Func<Ixvetia.XmlModel.XmlModel.XmlModel, string, string>(Ixvetia.XmlModel.Bralemex.BralemexSchema.GetNewGeneratedId));
                    }

                    // The validation result against the original parent becomes the answer.
                    isDeletable = this._DeleteReferenceViewModel.ProjectConfiguration.XmlModel.IsElementValidBySubElements(clonedParenNode, this.Element.Element?.Parent, logExeptionOnFalse: true);


                }

                return isDeletable;
            }
        }

        /// <summary>
        /// Raises IsElementOrAttributeDeleteAble and OptionsText on every direct child before
        /// recursing. A child's deletability depends on which siblings are selected, so the whole
        /// subtree is re-evaluated after a change.
        /// </summary>
        public void UpdateChildrenIsDeletable()
        {
            this.Children.ToList().ForEach(c =>
            {
                c.NotifyOfPropertyChange(() => c.IsElementOrAttributeDeleteAble);
            });
            this.Children.ToList().ForEach(c =>
            {
                c.NotifyOfPropertyChange(() => c.OptionsText);
            });
            this.Children.ToList().ForEach(c =>
            {
                c.UpdateChildrenIsDeletable();
            });
        }

        /// <summary>
        /// A node can be acted on when either the element or the attribute can be removed.
        /// </summary>
        public bool IsElementOrAttributeDeleteAble
        {
            get
            {
                return this.IsDeletable || this._IsAttributeDeletable;
            }
        }

        /// <summary>
        /// The setter starts SetSelected without awaiting it; everything after its first pending
        /// await, including the view-model report, finishes later.
        /// </summary>
        public bool? IsSelected
        {
            get
            {
                return this._IsSelected;
            }
            set
            {
                _ = this.SetSelected(value);
            }
        }

        /// <summary>
        /// Moving from true or null to false clears the chosen key and drops all child nodes. The
        /// requested state is then normalised: null with a required attribute becomes true; true on
        /// an undeletable element becomes null if the attribute is deletable, otherwise false.
        /// Example: true on an undeletable element with a required attribute ends as false.
        /// </summary>
        public async Task SetSelected(bool? state)
        {
            if (this._IsSelected != false)
            {
                if (state == false)
                {
                    this.SelectedAllowedKey = null;
                    // Child nodes are removed from the tree, not just deselected, and nothing here
                    // rebuilds them.
                    this.Children.Clear();
                }
            }



            // IsDeletable is evaluated only for a requested true, because the first branch handles
            // null.
            if (state == null && (!this._IsAttributeDeletable))
            {
                state = true;
            }
            else if (state == true && !this.IsDeletable && this._IsAttributeDeletable)
            {
                // when element is not deletable and attribute is only changeable set this._IsSelected = null to choose for deletion 
                this.NotifyOfPropertyChange(() => this.IsElementOrAttributeDeleteAble);
                state = null;
            }
            else if (state == true && !this.IsDeletable && !this._IsAttributeDeletable)
            {
                // when element is not deletable and attribute is not changeable set this._IsSelected = false to not allow for deletion 
                this.NotifyOfPropertyChange(() => this.IsElementOrAttributeDeleteAble);
                state = false;
            }

            this._IsSelected = state;

            this.NotifyOfPropertyChange(() => this.OptionsText);
            this.NotifyOfPropertyChange(() => FilteredChildren);

            // For a definite state, the state cascades to all descendants. Each direct child then
            // re-runs SetSelected with its own new value, which applies its normalisation,
            // notifications and report, and that reaches grandchildren in turn.
            if (this._IsSelected != null)
            {
                SetAllChildren(this._IsSelected);

                this.Children.ToList().ForEach(c =>
                {
                    // A child with a deletable attribute received null from SetAllChildren when
                    // true was cascaded, so it takes the null path below.
                    c.IsSelected = c._IsSelected;
                });

                this.UpdateSelected();
                this.CheckParentForSame(IsSelected);

                // Reports the element, attribute name and final state to the view model and waits
                // for it.
                await this._DeleteReferenceViewModel.DeleteReferenceAddedOrRemoved(this.IsReferenceElement, this.Element, this._Attribute?.GetName(), this._IsSelected);
            }
            else
            {
                // For null, only the attribute deletion is reported, and only when that attribute
                // may be removed. UpdateSelected runs after the report completes.
                this.CheckParentForSame(IsSelected);
                if (this._IsAttributeDeletable)
                {
                    await this._DeleteReferenceViewModel.DeleteReferenceAddedOrRemoved(this.IsReferenceElement, this.Element, this._Attribute?.GetName(), null);
                }

                this.UpdateSelected();

            }
        }


        private bool IsParentSelected()
        {
            if (this.IsSelected == true)
            {
                return true;
            }

            if (this._ParentElement != null)
            {
                this._ParentElement.IsParentSelected();
            }
            return false;
        }

        /// <summary>
        /// Writes states straight into the fields, without notifications or normalisation. The
        /// starting node takes state as given; below it, true becomes null for nodes with a
        /// deletable attribute. For example, cascading true gives null to a child with an optional
        /// attribute and true to a grandchild with a required one.
        /// </summary>
        public void SetAllChildren(bool? state, bool isFirstCall = true)
        {
            this._IsSelected = state;
            if (state == true && _IsAttributeDeletable && !isFirstCall)
            {
                _IsSelected = null;
            }


            this.Children.ToList().ForEach(c =>
            {
                c.SetAllChildren(state, false);
            });
        }

        /// <summary>
        /// Maps the state to text: false with a key gives key change, false without a key gives no
        /// delete, true gives delete element, and null gives delete attribute.
        /// </summary>
        public string StateTooltip
        {
            get
            {
                if (this._IsSelected == false)
                {
                    if (this._SelectedAllowedKey != null)
                    {
                        return GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES_STATE_TOOLTIP_KEYCHANGE");
                    }

                    return GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES_STATE_TOOLTIP_NO_DELETE");
                }
                else if (this._IsSelected == true)
                {
                    return GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES_STATE_TOOLTIP_DELETEELEMENT");
                }
                else
                {
                    return GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES_STATE_TOOLTIP_DELETEATTRIBUTE");
                }
            }
        }

        /// <summary>
        /// Collects the reasons an action is unavailable, joins them with "; " inside parentheses,
        /// or returns null when there are none. A reference element with no allowed keys, an
        /// undeletable element and a required attribute yields three entries. Reading it can start
        /// key loading, and until that load finishes the not-changeable entry appears.
        /// </summary>
        [GlobalisationUpdateScreenProperty]
        public string OptionsText
        {
            get
            {
                List<string> text = new List<string>();

                if (!this.IsDeletable)
                {
                    text.Add(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES_NOTDELETABLE_ELEMENT"));
                }

                if (this.IsReferenceElement)
                {
                    if (this.AllowedKeysFiltered.Count <= 0)
                    {
                        text.Add(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES_NOTCHANGABLE_ATTRIBUTE"));
                    }

                    if (!this._IsAttributeDeletable)
                    {
                        text.Add(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES_NOTDELETABLE_ATTRIBUTE"));
                    }
                }


                if (text.Count <= 0)
                {
                    return null;
                }

                return $"({string.Join("; ", text)})";
            }
        }

        /// <summary>
        /// Refreshes every property derived from the selection state.
        /// </summary>
        private void UpdateSelected()
        {
            this.NotifyOfPropertyChange(() => this.IsSelected);
            this.NotifyOfPropertyChange(() => this.IsKeyValueChangeable);
            this.NotifyOfPropertyChange(() => this.StateTooltip);
            this.NotifyOfPropertyChange(() => this.OptionsText);

        }

        /// <summary>
        /// Sets IsChildrenSame on this node and each ancestor. A node counts as same when it is
        /// selected or its whole subtree matches the given state; ancestors are compared against
        /// the same state argument.
        /// </summary>
        public void CheckParentForSame(bool? state)
        {
            this.IsChildrenSame = this.IsSelected == true || AreChildrenSame(state, true);
            if (this._ParentElement != null)
            {
                this._ParentElement.CheckParentForSame(state);
            }
        }

        /// <summary>
        /// Treats true and null as equal, so a mismatch arises only between false and a non-false
        /// value. For example, state null compared with a node marked true matches.
        /// </summary>
        public bool AreChildrenSame(bool? state, bool first)
        {
            // A mismatch is decisive on this node and on every descendant, which are checked
            // recursively. Example: state false with this node true returns false at once.
            if ((this.IsSelected == false && state != false) || (this.IsSelected != false && state == false))
            {
                return false;
            }

            // Any mismatch anywhere in a child's subtree fails this node.
            if (this.Children.Count(c => !c.AreChildrenSame(state, false)) > 0)
            {
                return false;
            }

            return true;
        }

        public bool IsChildrenSame
        {
            get
            {
                return this._IsChildrenSame;
            }
            set
            {
                this._IsChildrenSame = value;
                this.NotifyOfPropertyChange(() => this.IsChildrenSame);
            }
        }

        /// <summary>
        /// Walks the subtree in pre-order and appends an (attribute node, RefID) pair for each node
        /// that has both an attribute and a chosen key. The same list instance is passed down and
        /// returned, and a null input starts a new list.
        /// </summary>
        public List<Tuple<IXmlAttribute, string>> GetChangedAttributes(List<Tuple<IXmlAttribute, string>> currentList)
        {
            if (currentList == null)
            {
                currentList = new List<Tuple<IXmlAttribute, string>>();
            }

            if (this.Attribute != null && SelectedAllowedKey != null)
            {
                // The XML attribute node is looked up on the element by the schema attribute's
                // name.
                currentList.Add(new Tuple<IXmlAttribute, string>(this.Element.Element.GetAttributeNode(Attribute.GetName()), SelectedAllowedKey?.RefID));
            }

            this.Children.ToList().ForEach(c =>
            {
                c.GetChangedAttributes(currentList);
            });

            return currentList;
        }

        /// <summary>
        /// Notifies FilteredChildren on this node and every ancestor, since a parent's filtered
        /// view depends on whether this node shows children.
        /// </summary>
        internal void UpdateChildren()
        {
            this.NotifyOfPropertyChange(() => FilteredChildren);
            if (this._ParentElement != null)
            {
                this._ParentElement.UpdateChildren();
            }
        }

        public string Name
        {
            get
            {
                // Null when no element is set.
                return Element?.Name;
            }
        }

        public XmlTreeModelElement Element { get; set; }
        public List<DeleteReferenceTreeElement> Children { get; set; }
        /// <summary>
        /// Recomputed on every read with no caching, so each access walks the filter recursively.
        /// </summary>
        public List<DeleteReferenceTreeElement> FilteredChildren { get { return GetFilteredChildren(); } }
    }
}
