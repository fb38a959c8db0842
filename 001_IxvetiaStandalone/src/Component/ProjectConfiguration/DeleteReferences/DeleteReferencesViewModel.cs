using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;
using Unity;
using AttributeDependencyType = Unity.DependencyAttribute;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences
{
	/// <summary>
	/// View model of the dialog that gathers every element and attribute referring to the elements
	/// being deleted, and lets the user add referencing items to the deletion.
	/// </summary>
	public class DeleteReferencesViewModel : GlobalisedScreen, IDeleteReferencesViewModel
	{
		private readonly ILog _Logger = new DefaultLoggerAdapter<DeleteReferencesViewModel>();

		// Cache for the different XmlElements represented by names.
		// As such it is not needed to evaluate all these elements to work out xpath (with [key]).
		private readonly Dictionary<IXmlElement, string> _keyNameCache = new Dictionary<IXmlElement, string>();
		public Dictionary<IXmlElement, string> KeyNameCache
		{ get { return _keyNameCache; } }

		/// <summary>
		/// Top-level elements picked for deletion; they are added back into the delete set after
		/// every change, so they can never be deselected.
		/// </summary>
		internal HashSet<XmlTreeModelElement> _OriginalElementToDelete = new HashSet<XmlTreeModelElement>();

		private readonly HashSet<XmlTreeModelElement> _ElementsToDelete = new HashSet<XmlTreeModelElement>();
		/// <summary>
		/// Subset of the delete set picked as reference elements; only these count when deciding
		/// whether a referencing element lies under one being deleted.
		/// </summary>
		private readonly HashSet<XmlTreeModelElement> _ElementsToDeleteReferenceElement = new HashSet<XmlTreeModelElement>();
		private readonly List<Tuple<XmlTreeModelElement, string>> _AttributesToDelete = new List<Tuple<XmlTreeModelElement, string>>();


		/// <summary>
		/// Updates the <see cref="DisplayName"/>\the title of the dialog with the globalised text.
		/// </summary>
		private void UpdateDisplayName()
		{
			DisplayName = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES");
		}



		/// <summary>
		/// Handles the event when the globalised culture has changed.
		/// </summary>
		/// <param name="sender">The object wich has called the event.</param>
		/// <param name="e">Event arguments of this event handler.</param>
		private void OnGloblisationCultureChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateDisplayName();
		}



		/// <summary>
		/// Initializes the instance of <see cref="DeleteReferencesViewModel"/>.
		/// </summary>
		public DeleteReferencesViewModel()
		{
			Result = false;
			UpdateDisplayName();
		}



		#region Properties

		[GlobalisationUpdateScreenProperty]
		public string AdditionalElementsToDeleteNrText
		{
			get
			{
				// Subtracts one from the element count, treating one element as the original; for
				// example, 4 elements to delete shows 3 additional ones.
				return string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES_DELETEDNRTEXT"), _ElementsToDelete.Count - 1, _AttributesToDelete.Count, ChangedAttributes.Count);
			}
		}

		/// <summary>
		/// The elements that will be deleted.
		/// </summary>
		public HashSet<XmlTreeModelElement> ElementsToDelete
		{
			get { return _ElementsToDelete; }
		}


		/// <summary>
		/// The attributes that will be deleted, given by their element and the attribute name.
		/// </summary>
		public List<Tuple<XmlTreeModelElement, string>> AttributesToDelete
		{
			get { return _AttributesToDelete; }
		}

		/// <summary>
		/// The list of changed <see cref="IXmlAttribute"/> and there new values.
		/// These attributes reference to the deleted element.
		/// </summary>
		public List<Tuple<IXmlAttribute, string>> ChangedAttributes
		{
			get
			{
				List<Tuple<IXmlAttribute, string>> resultList = new List<Tuple<IXmlAttribute, string>>();
				// Built anew on every read by walking all tree roots, so each read costs a full
				// tree walk.
				ReferenceTreeElements.ToList().ForEach(r =>
				{
					r.GetChangedAttributes(resultList);
				});
				return resultList;
			}
		}


		public List<DeleteReferenceTreeElement> DisplayReferenceTreeElements
		{
			get
			{
				return _displayReferenceTreeElements;
			}

			set
			{
				_displayReferenceTreeElements = value;
				NotifyOfPropertyChange(() => DisplayReferenceTreeElements);

			}
		}



		public List<DeleteReferenceTreeElement> ReferenceTreeElements { get; set; }

		public bool Result { get; set; }

		public bool IsWindow
		{
			get
			{
				return true;
			}
		}

		public IProjectConfiguration ProjectConfiguration { get; set; }
		#endregion

		#region Eventhandling POPUP WINDOW

		public void ClickOk()
		{
			this.Result = true;
			TryCloseAsync(true);
		}


		public bool CanClickOk
		{
			get
			{
				// OK stays disabled while references are loading, so the dialog cannot close on a
				// half-built tree.
				if (this.IsLoading == true)
				{
					return false;
				}
				return true;
			}
		}

		public void TrueClicked()
		{
			this.Result = true;
			this.TryCloseAsync(true);
		}

		public void CancelClicked()
		{
			this.Result = false;
		}

		#endregion Eventhandling POPUP WINDOW


		/// <summary>
		/// When we deactivate ourselves, cancel the loading process
		/// </summary>
		/// <param name="close">Whether or not we are going to actually close.</param>
		protected override async System.Threading.Tasks.Task OnDeactivateAsync(bool close, System.Threading.CancellationToken cancellationToken)
		{
			await base.OnDeactivateAsync(close, cancellationToken);

			if (close == true)
			{
				// Closing cancels a running search, so it stops working on data that is no longer
				// shown.
				_loadingCancelTokenSource?.Cancel();
			}
		}

		#region Loading reference from server



		/// <summary>
		/// If we are currently loading something.
		/// </summary>
		bool _isLoading;
		/// <summary>
		/// Gets or sets a value indicating whether the references are being loaded.
		/// </summary>
		public bool IsLoading
		{
			get { return _isLoading; }
			set
			{ _isLoading = value; NotifyOfPropertyChange(() => IsLoading); NotifyOfPropertyChange(() => CanClickOk); }
		}



		object _LastLoadingToken;


		int _NrElementsTotalLoadingReferences;
		int _NrElementsLoadingReferences;


		///<summary>
		/// Gets the number of <see cref="DeleteReferenceTreeElement"/> that we loaded references for
		///</summary>
		int NrElementsLoadingReferences
		{
			get { return _NrElementsLoadingReferences; }
			set
			{ _NrElementsLoadingReferences = value; NotifyOfPropertyChange(() => IsLoadingText); }
		}

		/// <summary>
		/// Gets a number of percentage of <see cref="DeleteReferenceTreeElement"/> that we loaded references for
		/// </summary>
		public string IsLoadingText
		{
			get
			{
				// Integer percentage; a total of zero shows 100 and avoids dividing by zero. For
				// example, 7 of 20 shows 35.
				return string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REFERENCES_LOADING"), _NrElementsLoadingReferences, _NrElementsTotalLoadingReferences == 0 ? 100 : _NrElementsLoadingReferences * 100 / _NrElementsTotalLoadingReferences);
			}
		}

		#region Public


		/// <summary>
		/// Walks up the parent chain and returns true once an element other than the starting one
		/// is in the chosen set; the starting element itself never counts, so an element is never
		/// matched against itself.
		/// </summary>
		private bool IsOrIsSubElementOfElementToDelete(XmlTreeModelElement orginal, XmlTreeModelElement element, bool onlyCountReferencElements = true)
		{

			if (element == null)
			{
				return false;
			}
			if (orginal != element)
			{
				if (onlyCountReferencElements == true)
				{
					// A single entry is compared directly instead of through a set lookup.
					if (_ElementsToDeleteReferenceElement.Count == 1)
					{
						if (element == _ElementsToDeleteReferenceElement.First())
						{
							return true;
						}
					}
					else
					{

						if (_ElementsToDeleteReferenceElement.Contains(element) == true)
						{
							return true;
						}
					}
				}
				else
				{
					if (_ElementsToDelete.Contains(element) == true)
					{
						return true;
					}
				}
			}
			return IsOrIsSubElementOfElementToDelete(orginal, element.ParentElement, onlyCountReferencElements);
		}

		/// <summary>
		/// The task for the <see cref="SearchReferences()"/> function.
		/// </summary>
		Task _loadingTask;
		/// <summary>
		/// Cancel token for <see cref="_loadingTask"/>
		/// </summary>
		CancellationTokenSource _loadingCancelTokenSource;
		/// <summary>
		/// Indicates that <see cref="SearchReferences()"/> function must be called again after <see cref="_loadingCancelTokenSource"/>. 
		/// </summary>
		bool _needsReload;

		async Task SearchReferences()
		{
			lock (_preLoadingLock)
			{
				// If a previous run is still loading, cancel it and mark that a reload is needed; the caller awaiting that run starts the search again.
				if (_loadingTask != null && _loadingTask.IsCompleted == false && _loadingTask.IsFaulted == false)
				{
					this._needsReload = true;

					this._loadingCancelTokenSource.Cancel();
					return;
				}
				else
				{
					// Each run gets a new token source, so cancelling an older run never affects
					// this one.
					_loadingCancelTokenSource = new CancellationTokenSource();
					CancellationToken token = _loadingCancelTokenSource.Token;
					// StartNew with an async lambda returns an outer task around the lambda's own
					// task; Unwrap awaits the lambda's task, so its failure or cancellation reaches
					// the await below.
					_loadingTask = Task.Factory.StartNew(async () =>
					{
						try
						{
							DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => { IsLoading = true; });

							token.ThrowIfCancellationRequested();



							List<XmlTreeModelElement> elementsToDelete = _ElementsToDelete.ToList();
							List<DeleteReferenceTreeElement> oldTreeElements = ReferenceTreeElements.ToList();

							// Old reference lists are cleared and rebuilt in place, so the
							// existing tree nodes and their selection state are kept.
							oldTreeElements.ForEach(e => e.ClearReferencingElements());


							NrElementsLoadingReferences = 0;
							_NrElementsTotalLoadingReferences = 0;

							// The total counts sub-elements, while the progress counter counts
							// every element visited, so the two scales match.
							elementsToDelete.ForEach(e => _NrElementsTotalLoadingReferences += e.NrSubElements);
							elementsToDelete.ForEach(e => SearchReferences(e));


							// Nodes left with no references after the new search are removed
							// before deletability and display are refreshed.
							oldTreeElements.ForEach(e => e.RemoveChildrenWithoutReferencingElements());
							oldTreeElements.ForEach(e => e.UpdateChildrenIsDeletable());
							oldTreeElements.ForEach(e =>
							{
								e.RefreshChildren();
								// Cancellation is checked once per root while refreshing, so a
								// cancelled run stops before publishing its tree.
								token.ThrowIfCancellationRequested();
							});
							_Logger.Debug("DONE ALAAAAAARM");


							DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
							{
								// The same list instance is assigned again; the property setter
								// raises the change notification so the view rebinds.
								DisplayReferenceTreeElements = ReferenceTreeElements;

							});
						}
						finally
						{

							// Runs even when the run was cancelled or failed, so the loading state
							// and the OK button are always reset.
							DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
							{
								IsLoading = false;
							});
						}
					}).Unwrap();
				}

			}

			try
			{
				await _loadingTask;
			}
			catch (OperationCanceledException)
			{
				// A cancelled run is expected when a newer search or closing the dialog replaces it.
			}

			// Set by a call that cancelled this run; that call returned early, so the search is
			// repeated here.
			if (_needsReload == true)
			{
				_needsReload = false;
				await SearchReferences();
			}


		}


		/// <summary>
		/// Recursive search over the element and all its descendants; each visit advances the
		/// progress counter on the UI thread.
		/// </summary>
		private void SearchReferences(XmlTreeModelElement element)
		{

			DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
				NrElementsLoadingReferences++, false);

			element.GetReferencesToThisElement(false).ToList().ForEach(refer =>
				{
					if (BralemexSchemaElementService.IsTool(element.Element.Name) == true && BralemexSchemaElementService.IsToolButton(refer.Item1.Element.Name) == true)
					{
						// Tool buttons referencing a tool are not counted as references.
					}
					else if (IsOrIsSubElementOfElementToDelete(refer.Item1, refer.Item1, false) == false)
					{
						GetReferenceTreeElement(refer.Item1, refer.Item2, true);
					}


				});

			element.Children.ToList().ForEach(c => SearchReferences(c));
		}

		public async Task CheckAllRootReferences()
		{
			DisplayReferenceTreeElements.ForEach(x =>
			{
				if (x.IsDeletable == true)
				{
					x.IsSelected = true;
				}
			});

		}

		[AttributeDependencyType]
		public ConfigurationProfile ConfigurationProfile { get; set; }

		private readonly object _loadingLock = new object();
		private readonly object _preLoadingLock = new object();

		/// <summary>
		/// Builds or reuses the tree path from the root down to the element, so shared parents
		/// appear as one node. A null element ends the recursion at the root.
		/// </summary>
		private DeleteReferenceTreeElement GetReferenceTreeElement(XmlTreeModelElement element, string attributeName, bool isReferenceElement)
		{
			if (element == null)
			{
				return null;//No parent or root msarea
			}
			DeleteReferenceTreeElement parrent = GetReferenceTreeElement(element.ParentElement, attributeName, false);

			if (parrent != null)
			{
				DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => parrent.ReferencingElements.Add(element), false);
			}

			List<DeleteReferenceTreeElement> treeElements = parrent == null ? ReferenceTreeElements.Where(c => c.Element == element).ToList() : parrent.Children.Where(c => c.Element == element).ToList();


			if (treeElements.Count > 0)
			{
				// Under a parent already being deleted, the element is not recorded as
				// referencing, since it goes away with that parent.
				if (parrent == null || _ElementsToDelete.Contains(parrent.Element) == false)
				{
					treeElements.FirstOrDefault().ReferencingElements.Add(element);
				}
				return treeElements.FirstOrDefault();
			}
			else
			{
				DeleteReferenceTreeElement treeElement = new DeleteReferenceTreeElement(this, isReferenceElement, element, attributeName, parrent);

				if (parrent == null || _ElementsToDelete.Contains(parrent.Element) == false)
				{
					treeElement.ReferencingElements.Add(element);
				}

				if (parrent == null)
				{
					ReferenceTreeElements.Add(treeElement);

				}

				else if (_ElementsToDelete.Contains(parrent.Element) == false)
				{
					parrent.Children.Add(treeElement);
				}
				return treeElement;
			}

		}

		/// <summary>
		/// added true adds the element, false removes it, and null keeps the element but deletes
		/// only the named attribute instead.
		/// </summary>
		public async Task DeleteReferenceAddedOrRemoved(bool isReferenceElement, XmlTreeModelElement element, string attributeName, bool? added)
		{
			if (attributeName != null)
			{
				_AttributesToDelete.Where(a => a.Item1 == element && a.Item2.Equals(attributeName)).ToList().ForEach(a => _AttributesToDelete.Remove(a));
			}

			bool changed = false;
			if (added == true)
			{
				changed = _ElementsToDelete.Add(element);
				if (isReferenceElement == true)
				{
					_ElementsToDeleteReferenceElement.Add(element);
				}
			}
			else if (added == false)
			{

				changed = _ElementsToDelete.Remove(element);
				_ElementsToDeleteReferenceElement.Remove(element);
			}
			else if (added == null)
			{
				changed = _ElementsToDelete.Remove(element);
				_AttributesToDelete.Add(new Tuple<XmlTreeModelElement, string>(element, attributeName));
			}

			// Attributes and elements inside another element being deleted are dropped, since
			// deleting the ancestor already covers them.
			_AttributesToDelete.Where(a => IsOrIsSubElementOfElementToDelete(a.Item1, a.Item1, false)).ToList().ForEach(a => _AttributesToDelete.Remove(a));

			_ElementsToDelete.Where(e => IsOrIsSubElementOfElementToDelete(e, e, false)).ToList().ForEach(e =>
			{
				if (_ElementsToDelete.Remove(e) == true)
				{
					changed = true;
				}
				_ElementsToDeleteReferenceElement.Remove(e);
			});

			_OriginalElementToDelete.Where(c => _ElementsToDelete.Contains(c) == false).ToList().ForEach(e => _ElementsToDelete.Add(e));

			NotifyOfPropertyChange(() => AdditionalElementsToDeleteNrText);

			// A new search runs only if the element set actually changed, because attribute-only
			// edits do not change the references.
			if (changed == true)
			{
				await SearchReferences();
			}

		}

		public async Task Init(HashSet<XmlTreeModelElement> xmlTreeModelElement)
		{
			// Throws if the set is empty; all elements are assumed to come from one project
			// configuration.
			ProjectConfiguration = xmlTreeModelElement.FirstOrDefault().ProjectConfig;

			_ElementsToDelete.Clear();
			_AttributesToDelete.Clear();
			_ElementsToDeleteReferenceElement.Clear();
			_LastLoadingToken = null;
			_OriginalElementToDelete.Clear();

			// Keeps only elements not under another selected element, so a subtree is counted once
			// from its top.
			xmlTreeModelElement.Where(e =>
			{
				foreach (XmlTreeModelElement el in xmlTreeModelElement)
				{
					if (el != e && el.Element.IsTargetElementOrItsParentThis(e.Element) == true)
					{
						return false;
					}

				}
				return true;
			}).ToList().ForEach(e => _OriginalElementToDelete.Add(e));

			_OriginalElementToDelete.ToList().ForEach(e => _ElementsToDelete.Add(e));

			ReferenceTreeElements = new List<DeleteReferenceTreeElement>();
			await SearchReferences();
		}

		#endregion Public

		#endregion

		private List<DeleteReferenceTreeElement> _displayReferenceTreeElements;
	}
}
