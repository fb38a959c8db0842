/*
 * Loads an XML document with schema validation, binds it to a schema model, and edits the element
 * tree only where the resulting sequence of child names fits the element's schema content. That
 * fit is checked either by a DFAMachine built from the schema node or by a range heuristic for
 * sequences of multipliers. Move, copy and remove checks build a cloned parent and validate it
 * against the original element's schema node. Key ids come from generatedIdCounter, which is
 * seeded from the largest numeric id after load. Key references are resolved by walking the
 * document along each schema element's name path, and saving refuses to write while validation
 * errors remain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using AttributeMerging;
using log4net;
using Payloads;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Model.SimpleType;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Validation;
using Ixvetia.XmlModel.XmlDifference.Model;
using Ixvetia.XmlModel.XmlModel.Model;
using Ixvetia.XmlModel.XsdModel;
using XmlSchemaException = Ixvetia.Shared.Exceptions.XmlSchemaException;
using XmlDocument = System.Xml.XmlDocument;

namespace Ixvetia.XmlModel.XmlModel
{
	public partial class XmlModel : IXmlModel, IDisposable
	{
		/// <summary>
		/// Logger instance for this class.
		/// </summary>
		private readonly ILog
			log = new DefaultLoggerAdapter<XmlModel>();

		//Id counter for generating unique ids
		private int generatedIdCounter = 1;

		/// <summary>
		/// The path of the document containing this instance.
		/// </summary>
		public string DocumentPath => documentpath;

		/// <summary>
		/// The DocumentPath.
		/// </summary>
		private string documentpath = string.Empty;

		/// <summary>
		/// The action history.
		/// </summary>
		private ObservableCollection<BaseAction> actionHistory = new ObservableCollection<BaseAction>();

		/// <summary>
		/// Used for every lookup of an element's schema node. InitXML sets it, and on the uncached
		/// path it is set again from the callback passed to CreateNewXsdModelCached.
		/// </summary>
		public IXsdModelBase XsdModel { get; set; }

		/// <summary>
		/// Set by InitXML either to the caller's document or to one loaded from documentPath. Its
		/// DocumentElement is the starting point for path walks and is the text written by SaveAs.
		/// </summary>
		public virtual IXmlDocument XMLDocument { get; set; }

		/// <summary>
		/// Gets the action history.
		/// </summary>
		public ObservableCollection<BaseAction> ActionHistory => actionHistory;

		/// <summary>
		/// The action that will be called if the number of validation errors is changed.
		/// </summary>
		private Action<int> errorsChangedCallback;

		/// <summary>
		/// Both accessors retry a compare-exchange until no other thread has replaced the delegate
		/// between the read and the write, so concurrent subscribe and unsubscribe calls do not
		/// overwrite each other.
		/// </summary>
		public event Action<int> ValidationErrorsChanged
		{
			add
			{
				var initialValue = errorsChangedCallback;
				Action<int> previousValue;
				do
				{
					previousValue = initialValue;
					var computedValue = (Action<int>) Delegate.Combine(previousValue, value);
					// CompareExchange stores computedValue only if the field still equals
					// previousValue, and it returns what it found. A mismatch means another thread
					// changed the field, so the loop recombines against that newer value.
					initialValue = System.Threading.Interlocked.CompareExchange(ref errorsChangedCallback, computedValue, previousValue);
				} while (initialValue != previousValue);
			}
			remove
			{
				var initialValue = errorsChangedCallback;
				Action<int> previousValue;
				do
				{
					previousValue = initialValue;
					var computedValue = (Action<int>) Delegate.Remove(previousValue, value);
					initialValue = System.Threading.Interlocked.CompareExchange(ref errorsChangedCallback, computedValue, previousValue);
				} while (initialValue != previousValue);
			}
		}

		/// <summary>
		/// Backing delegate for ElementsChanged. It is written only through the compare-exchange
		/// accessors below and is cleared by Dispose.
		/// </summary>
		private Action<List<IXmlElement>> elementChangedCallback;

		public event Action<List<IXmlElement>> ElementsChanged
		{
			add
			{
				var initialValue = elementChangedCallback;
				Action<List<IXmlElement>> previousValue;
				do
				{
					previousValue = initialValue;
					var computedValue = (Action<List<IXmlElement>>) Delegate.Combine(previousValue, value);
					initialValue = System.Threading.Interlocked.CompareExchange(ref elementChangedCallback, computedValue, previousValue);
				} while (initialValue != previousValue);
			}
			remove
			{
				var initialValue = elementChangedCallback;
				Action<List<IXmlElement>> previousValue;
				do
				{
					previousValue = initialValue;
					var computedValue = (Action<List<IXmlElement>>) Delegate.Remove(previousValue, value);
					initialValue = System.Threading.Interlocked.CompareExchange(ref elementChangedCallback, computedValue, previousValue);
				} while (initialValue != previousValue);
			}
		}

		/// <summary>
		/// Invokes the subscribers synchronously with the caller's list. With no subscribers, the
		/// null-conditional call does nothing.
		/// </summary>
		public void EventHasBeenChanged(List<IXmlElement> elements)
		{
			elementChangedCallback?.Invoke(elements);
		}

		/// <summary>
		/// Same pattern as EventHasBeenChanged for the error count. It is internal, so only code in
		/// this assembly reports count changes.
		/// </summary>
		internal void RaiseValidationErrorsChanged(int count)
		{
			errorsChangedCallback?.Invoke(count);
		}

		/// <summary>
		/// Loads the document.
		/// </summary>
		/// <param name="document">Document.</param>
		/// <param name="documentPath">Document path.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="addNeededInformationBeforeLoadIfNeeded">Add needed information before load if needed.</param>
		/// <param name="addSchema">If set to <c>true</c> add schema.</param>
		public static IXmlDocument LoadDocument(IXmlDocument document, string documentPath, Action<string, Exception> errorCallback, Action<string> addNeededInformationBeforeLoadIfNeeded, bool addSchema = true)
		{
			// The hook receives the path before the reader opens the file. InitXML passes
			// BralemexSchema.AddMissingWoInformationIfNeeded here.
			if (addNeededInformationBeforeLoadIfNeeded != null)
			{
				addNeededInformationBeforeLoadIfNeeded(documentPath);
			}

			// Without addSchema the reader performs no validation, and InitXML relies on the
			// schema set that a validating read leaves in the document.
			var settings = new XmlReaderSettings();
			if (addSchema)
			{
				settings.ValidationType = ValidationType.Schema;
				// These flags make the reader follow inline schemas and schemaLocation hints,
				// report warnings as well as errors, and check key, keyref and unique identity
				// constraints.
				settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
				settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
				settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
				settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessIdentityConstraints;
				// Because a ValidationEventHandler is attached, validation problems are reported
				// to it instead of being thrown, so loading continues past them. A null
				// errorCallback drops them silently.
				settings.ValidationEventHandler += delegate (object sender, ValidationEventArgs e)
				{
					if (errorCallback != null)
					{
						errorCallback(Path.GetFileName(documentPath), e.Exception);
					}
				};
			}

			// documentPath is opened by XmlReader.Create. A missing file surfaces as
			// FileNotFoundException, which InitXML turns into its own exception.
			var reader = XmlReader.Create(documentPath, settings);
			document.Load(reader);
			reader.Close();
			return document;
		}

		/// <summary>
		/// Inits the XML.
		/// </summary>
		/// <param name="documentPath">Document path.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="loadedCallback">Loaded callback.</param>
		/// <param name="asynchron">If set to <c>true</c> asynchron.</param>
		/// <param name="document">Document.</param>
		public virtual void InitXML(string documentPath, IXsdModelBase xsdModel, IXmlCache xmlCache, Action<string, Exception> errorCallback, Action loadedCallback, bool asynchron, IXmlDocument document = null)
		{
			// Each exception type caught below is rethrown as the project's XmlSchemaException
			// with a localised message. Any other exception type propagates unchanged.
			try
			{
				// Ensure the document is loaded
				if (documentPath == null && document == null)
				{
					throw new XmlSchemaException(string.Format(Languages.XmlModel.String1_12_GeneralErrorMessage));
				}

				// A passed-in document is used as it is and is not reloaded. Otherwise a new
				// document, from xmlCache when one is given, is loaded with validation.
				// documentPath is stored in both cases, even when it is null.
				XMLDocument = document ?? LoadDocument(xmlCache != null ? xmlCache.GetXmlDocument(new XmlDocument()) : new XmlDocument().WrapXmlDocument(), documentPath, errorCallback, Bralemex.BralemexSchema.AddMissingWoInformationIfNeeded);
				this.documentpath = documentPath;

				// The two count checks together require exactly one schema in the document's
				// schema set. Zero and more than one give different messages.
				if (XMLDocument.Schemas.Count == 0)
				{
					throw new XmlSchemaException(string.Format(Languages.XmlModel.String3_17_Counting, documentPath));
				}

				if (XMLDocument.Schemas.Count != 1)
				{ //should not be 1 but 1 is the correct number we just added the schema in LoadDocument
					throw new XmlSchemaException(string.Format(Languages.XmlModel.String4_9_Counting, documentPath));
				}

				var schema = XMLDocument.Schemas.Schemas().OfType<XmlSchema>().FirstOrDefault();

				if (schema == null)
				{
					throw new XmlSchemaException(string.Format(Languages.XmlModel.String5_11_Schema, documentPath));
				}

				// If the given model was built from the same source URI as the loaded schema, it
				// is reused and loading completes synchronously here. Only this branch seeds the
				// id counter even when loadedCallback is null.
				if (xsdModel != null && xsdModel.SchemaFileName.Equals(schema.SourceUri))
				{
					this.XsdModel = xsdModel;
					generatedIdCounter = GenerateUniqueId();
					loadedCallback?.Invoke();
				}
				else
				{
					// The returned model is assigned here, and the callback assigns XsdModel
					// again. In this branch the id counter is recomputed only when loadedCallback
					// is non-null, just before that callback is signalled.
					this.XsdModel = global::Ixvetia.XmlModel.XsdModel.XsdModel.CreateNewXsdModelCached(schema, errorCallback, schemaModelWithoutGeneratedUniqueIdsSemantics =>
					{
						this.XsdModel = schemaModelWithoutGeneratedUniqueIdsSemantics;
						if (loadedCallback != null)
						{
							generatedIdCounter = GenerateUniqueId();
							loadedCallback();
						}
					}, false);
				}
			}
			catch (XmlSchemaValidationException e)
			{
				// Fallback text used when the document's schema cannot be identified.
				string filename = "No information for the used schema could be found.";
				if (XMLDocument != null && XMLDocument.Schemas.Count == 1)
				{
					// With exactly one schema, its source URI and the line number of the failure
					// are placed into the message.
					filename = XMLDocument.Schemas.Schemas().OfType<XmlSchema>().FirstOrDefault().SourceUri;
				}

				throw new XmlSchemaException(string.Format(Languages.XmlModel.String6_34_Schema, documentPath, e.Message, filename, e.LineNumber), e);
			}
			catch (XmlException ex)
			{
				// The inner exception's message is preferred when one exists, because the wrapper
				// message carries less detail.
				throw new XmlSchemaException(string.Format(GlobalisationHelper.LocaliseString(Languages.XmlModel.String7_7_IncorrectFile), string.Format(Languages.XmlModel.String8_16_DoesNotExistOrIsNotAvalidFile, documentPath, ex.InnerException == null ? ex.Message : ex.InnerException.Message)));
			}
			catch (FileNotFoundException ex)
			{
				throw new XmlSchemaException(string.Format(GlobalisationHelper.LocaliseString(Languages.XmlModel.String9_7_NoSchema), string.Format(Languages.XmlModel.String8_16_DoesNotExistOrIsNotAvalidFile, documentPath, ex.InnerException == null ? ex.Message : ex.InnerException.Message)));
			}
			catch (UriFormatException ex)
			{
				throw new XmlSchemaException(string.Format(GlobalisationHelper.LocaliseString(Languages.XmlModel.String10_10_IncorrectFileFormat), string.Format(Languages.XmlModel.String8_16_DoesNotExistOrIsNotAvalidFile, documentPath, ex.InnerException == null ? ex.Message : ex.InnerException.Message)));
			}
			catch (ArgumentNullException nae)
			{
				// An ArgumentNullException raised while loading is reported with the namespace
				// message, and the original is kept as the inner exception.
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String12_7_NoNamespace, documentPath), nae);
			}
		}

		/// <summary>
		/// Returns false for null and true for an empty list or a list where every name is the
		/// same. For example, names [a, a, b] give two distinct names and the result is false.
		/// </summary>
		public bool AreElementsNameSame(IEnumerable<IXmlElement> enumerable)
		{
			return enumerable != null && enumerable.DistinctBy(e => e.Name).Count() <= 1;
		}

		/// <summary>
		/// Same rule as AreElementsNameSame, grouping the elements by Parent.
		/// </summary>
		public bool AreElementsParentsSame(IEnumerable<IXmlElement> enumerable)
		{
			return enumerable != null && enumerable.DistinctBy(e => e.Parent).Count() <= 1;
		}

		/// <summary>
		/// Builds a trial parent on which a move can be tested. Each moved element already under
		/// parent at an index not after afterPosition lowers afterPosition by one. Example:
		/// children [A,B,C,D], moving B (index 1) after position 2 lowers it to 1, so B is added at
		/// index 1+0+1 = 2.
		/// </summary>
		public IXmlElement GetMovedAfterClone(IXmlElement parent, List<IXmlElement> elements, int afterPosition, bool copy = false)
		{
			elements.Where(e => e.Parent == parent && parent.Children.ToList().IndexOf(e) <= afterPosition).ToList().ForEach(f => afterPosition--);
			// In copy mode an empty list is passed, so the clone is built without excluding any
			// elements.
			var parentClone = parent.CloneNodeAndNextChilds(copy ? new List<IXmlElement>() : elements);
			for (var i = 0; i < elements.Count; i++)
			{
				// Only element names are added to the clone, so the result can be used to test
				// name order but carries no attributes or content.
				parentClone.AddChildElement(elements[i].Name, afterPosition + i + 1);
			}

			return parentClone;
		}

		/// <summary>
		/// A null parent is rejected. Otherwise the trial clone is validated against parent's own
		/// schema node, with the heuristic enabled.
		/// </summary>
		public bool CanMoveAfter(IXmlElement parent, List<IXmlElement> elements, int afterPosition)
		{
			if (parent == null)
			{
				return false;
			}

			var parentClone = GetMovedAfterClone(parent, elements, afterPosition);
			return IsElementValidBySubElements(parentClone, parent, true);
		}

		/// <summary>
		/// Tries positions from the highest down and returns the first whose trial clone fits
		/// originalElement's schema node. Example: afterPosition 3 with nrPositions 3 tries 5, then
		/// 4, then 3. It returns null for a null parent or when no position fits.
		/// </summary>
		public int? CanCopyAfter(IXmlElement parent, IXmlElement originalElement, IXmlElement element, int afterPosition, int nrPositions = 1)
		{
			if (parent == null)
			{
				return null;
			}

			for (var i = 0; i < nrPositions; i++)
			{
				var pos = afterPosition + (nrPositions - 1 - i);
				var parentClone = GetMovedAfterClone(parent, new List<IXmlElement> { element }, pos, true);
				if (IsElementValidBySubElements(parentClone, originalElement))
				{
					return pos;
				}
			}

			return null;
		}

		/// <summary>
		/// Runs a DFA built from the schema content from its start state over the child names. It
		/// throws when the element has no schema node. counter is assigned inside the timed lambda.
		/// </summary>
		internal Dictionary<string, int> GetElementCounterDictionary(IXmlElement p)
		{
			Dictionary<string, int> counter = null;

			TimeHelper.MeasureTimeDebug(() =>
			{
				var node = XsdModel.GetSchemaElementFromNode(p);
				if (node == null)
				{
					throw new XmlSchemaException(string.Format(Languages.XmlModel.String2_4_CannotFindSchemaNode, p));
				}

				var machine = new DFAMachine(node.Child);
				counter = machine.CollectPositionsFromStart(p.Children.Select(e => e.Name).ToCollection());
			}, $"{nameof(GetElementCounterDictionary)}: For node {p.Name}", true);
			return counter;
		}

		/// <summary>
		/// Returns true only for one shape: the element's child is a 1..1 multiplier wrapping
		/// exactly one sequence, and every item of that sequence passes IsElementMultiplierNode.
		/// Elements of this shape are checked by the range heuristic instead of the DFA.
		/// </summary>
		public static bool IsChoiceOrElementMultiplierNodeHeuristic(SchemaElementNode schemaNode)
		{
			if (schemaNode.Child is SchemaMultiplierNode)
			{
				var p = schemaNode.Child as SchemaMultiplierNode;
				var list = schemaNode.Child.GetChildren();

				if (p.Min == 1 && p.Max == 1)
				{
					if (list.Count == 1)
					{
						if (list[0] is SchemaSequenceNode)
						{
							// An empty sequence gives 0 == 0, so it counts as matching the
							// heuristic.
							return list[0].GetChildren().Where(v => IsElementMultiplierNode(v)).Count() == list[0].GetChildren().Count;
						}

						return false;
					}

					return false;
				}

				return false;
			}

			return false;
		}

		/// <summary>
		/// Checks whether the node is a multiplier around a single element or around a choice of optional elements.
		/// </summary>
		private static bool IsElementMultiplierNode(SchemaNodeBase node)
		{
			// Accepts any of four forms: a multiplier directly around an element; an outer
			// multiplier with exactly one element child; a composite whose items are all optional
			// and unbounded; or such a composite reached through a one-item sequence and a further
			// multiplier.
			if (!(node is SchemaMultiplierNode))
			{
				return false;
			}

			var child = (node as SchemaMultiplierNode).Child;
			if (child is SchemaElementNode)
			{
				return true;
			}

			// This tests the outer node's ElementChildren, not the child's, so any multiplier
			// reaching exactly one element passes.
			if (node.ElementChildren.Count == 1)
			{
				return true;
			}

			if (child is CompositeNode && (child as CompositeNode).GetElement().All(c => IsOptionalUnboundedMultiplier(c, node, child)))
			{
				return true;
			}

			// A one-item sequence is unwrapped so that the multiplier inside it can be tested by
			// the next rule.
			if (child is SchemaSequenceNode && (child as SchemaSequenceNode).GetElement().Count == 1)
			{
				child = (child as SchemaSequenceNode).GetElement().FirstOrDefault();
			}

			if (child is SchemaMultiplierNode && (child as SchemaMultiplierNode).Child is CompositeNode
				&& ((child as SchemaMultiplierNode).Child as CompositeNode).GetElement().All(c => IsOptionalUnboundedMultiplier(c, node, child)))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Requires Min == 0 and an unbounded Max at the item itself, the outer multiplier or the
		/// inner multiplier. decimal.MaxValue is compared as the unbounded value throughout this
		/// class. The caller always passes a multiplier as outerNode.
		/// </summary>
		private static bool IsOptionalUnboundedMultiplier(SchemaNodeBase node, SchemaNodeBase outerNode, SchemaNodeBase innerNode)
		{
			var multiplier = node as SchemaMultiplierNode;
			return multiplier != null && multiplier.Min == 0
				&& (multiplier.Max == decimal.MaxValue
					|| (outerNode as SchemaMultiplierNode).Max == decimal.MaxValue
					|| (innerNode is SchemaMultiplierNode && (innerNode as SchemaMultiplierNode).Max == decimal.MaxValue));
		}

		/// <summary>
		/// Names are wrapped the same way when they are stored in a range and when they are
		/// searched for, so the Contains test in the heuristic compares wrapped forms.
		/// </summary>
		private static string WrapElementName(string name)
		{
			return PayloadDecoder.D() + name + PayloadDecoder.Iz();
		}

		/// <summary>
		/// Collects the minimum and maximum occurrences and the element names of a multiplier node.
		/// </summary>
		private void CollectMultiplierRanges(List<Tuple<decimal, decimal, string>> ranges, SchemaMultiplierNode multiplier, decimal lastMin = 1m, decimal lastMax = 1m)
		{
			var min = lastMin * multiplier.Min;
			var max = lastMax * multiplier.Max;
			var names = WrapElementName(multiplier.Child.GetFirstElement().Name);

			if (multiplier.Child is SchemaMultiplierNode)
			{
				var childMultiplier = multiplier.Child as SchemaMultiplierNode;
				min *= childMultiplier.Min;
				// An unbounded max stays unbounded, and an unbounded child with a positive max
				// becomes unbounded instead of being multiplied. Multiplying decimal.MaxValue
				// would throw an OverflowException. A max of 0 stays 0.
				max = max == decimal.MaxValue ? max : (childMultiplier.Max == decimal.MaxValue && max > 0 ? decimal.MaxValue : max * childMultiplier.Max);
				if (multiplier.Min == 1 && multiplier.Max == 1)
				{
					if (childMultiplier.Child is CompositeNode)
					{
						// When a 1..1 multiplier wraps a multiplier over a composite, every
						// element name of the composite shares one range of 0 to unbounded. Those
						// names may then appear in any order and any number of times.
						names = string.Join(string.Empty, (childMultiplier.Child as CompositeNode).ElementChildren.Select(e => WrapElementName(e.Name)));
						min = 0;
						max = decimal.MaxValue;
					}

					if (childMultiplier.Child is SchemaMultiplierNode)
					{
						// A doubly nested multiplier under a 1..1 wrapper takes the innermost
						// bounds in place of the product.
						min = (childMultiplier.Child as SchemaMultiplierNode).Min;
						max = (childMultiplier.Child as SchemaMultiplierNode).Max;
					}
				}
			}

			// A composite directly under the multiplier also becomes a single 0-to-unbounded range
			// over all its element names, replacing any bounds computed above.
			if (multiplier.Child is CompositeNode)
			{
				names = string.Join(string.Empty, (multiplier.Child as CompositeNode).ElementChildren.Select(e => WrapElementName(e.Name)));
				min = 0;
				max = decimal.MaxValue;
			}

			var sequence = multiplier.Child as SchemaSequenceNode;
			// A one-item sequence holding a multiplier recurses with the bounds accumulated so far
			// and adds no range for this level.
			if (sequence != null && sequence.GetElement().Count == 1 && sequence.GetElement().FirstOrDefault() is SchemaMultiplierNode)
			{
				CollectMultiplierRanges(ranges, sequence.GetElement().FirstOrDefault() as SchemaMultiplierNode, min, max);
				return;
			}

			ranges.Add(new Tuple<decimal, decimal, string>(min, max, names));
		}

		/// <summary>
		/// Gets the positions of the children by a heuristic for sequences of multiplier nodes.
		/// </summary>
		/// <returns>The positions, or <c>null</c> if the children do not fit the schema.</returns>
		private Dictionary<string, int> GetElementCounterDictionary(SchemaElementNode schemaNode, IXmlElement element, bool forAddablePositions)
		{
			var multiplier = schemaNode.Child as SchemaMultiplierNode;
			if (multiplier == null || multiplier.Min != 1 || multiplier.Max != 1 || !(multiplier.Child is SchemaSequenceNode))
			{
				// Only a 1..1 multiplier around a sequence can be handled.
				// IsChoiceOrElementMultiplierNodeHeuristic guarantees this before either caller
				// gets here.
				throw new XmlSchemaException(schemaNode.Name + PayloadDecoder.iS());
			}

			var sequence = multiplier.Child as SchemaSequenceNode;
			var childNames = element.Children.Select(c => c.Name).ToList();
			var ranges = new List<Tuple<decimal, decimal, string>>();
			sequence.GetElement().OfType<SchemaMultiplierNode>().ToList().ForEach(m => CollectMultiplierRanges(ranges, m));

			var positions = new Dictionary<string, int>();
			var position = 0;
			foreach (var range in ranges)
			{
				var min = range.Item1;
				var max = range.Item2;
				while (childNames.Count > 0 && range.Item3.Contains(WrapElementName(childNames[0])))
				{
					position++;
					childNames.RemoveAt(0);
					min--;
					max--;
				}

				// In validation mode an unmet minimum makes the children invalid. In add mode it
				// is tolerated, because adding elements is what fills the minimum.
				if (min > 0 && !forAddablePositions)
				{
					return null;
				}

				// Too many children for a range is an error in add mode and returns null in
				// validation mode.
				if (max < 0)
				{
					if (forAddablePositions)
					{
						throw new XmlSchemaException(string.Format(PayloadDecoder.@is(), schemaNode.Name));
					}

					return null;
				}

				if (max > 0)
				{
					// A range that still has room offers each of its names at the index after the
					// children consumed so far. The first capture group of each pattern match is
					// taken as a name, and the first range that offers a name keeps it.
					Regex.Matches(range.Item3, PayloadDecoder.iT()).OfType<Match>().Select(m => m.Groups[1].Value).ToList().ForEach(name => { if (!positions.ContainsKey(name)) positions.Add(name, position); });
				}
			}

			// Children that no range consumed in order make the element invalid in both modes.
			if (!CollectionHelper.IsEmpty(childNames))
			{
				return null;
			}

			return positions;
		}

		/// <summary>
		/// Checks if the references to the target elements are the same for all given base elements
		/// </summary>
		/// <param name="baseElements"></param>
		/// <returns></returns>
		public bool AreReferencesSame(List<Tuple<IXmlElement, AttributeNodeBase>> baseElements)
		{
			var c = baseElements.Where(b => b.Item2.Restriction is SchemaRestrictionReferenceKeys).SelectMany(i => GetKeyRefTargets(i.Item1, i.Item2)).ToList();

			return c.All(e => c.Count(f => string.Equals(f.TargetAttribute.Value, e.TargetAttribute.Value)) == baseElements.Count);
		}

		/// <summary>
		/// Gets the references.
		/// </summary>
		/// <returns>The references.</returns>
		/// <param name="baseElements"></param>
		public List<Tuple<AttributeNodeBase, KeyRefTarget>> GetReferences(List<Tuple<IXmlElement, AttributeNodeBase>> baseElements)
		{
			var result = new List<Tuple<AttributeNodeBase, KeyRefTarget>>();
			foreach (var target in baseElements.Where(b => b.Item2.Restriction is SchemaRestrictionReferenceKeys)
				.SelectMany(i => GetKeyRefTargets(i.Item1, i.Item2)).DistinctBy(c => c.TargetAttribute.Value ?? string.Empty))
			{
				var node = XsdModel.GetSchemaElementFromNode(target.TargetElement);

				if (node == null)
				{
					throw new XmlSchemaException(Languages.XmlModel.String122_4_TargetReference);
				}

				var attr = node.Attributes.Where(l => l.GetName().Equals(target.TargetAttribute.Name)).FirstOrDefault();

				result.Add(new Tuple<AttributeNodeBase, KeyRefTarget>(attr, target));
			}

			return result;
		}

		/// <summary>
		/// Gets the references do.
		/// </summary>
		public void GetReferencesDoAction(List<Tuple<IXmlElement, AttributeNodeBase>> baseElements, Action<AttributeNodeBase, KeyRefTarget> action)
		{
			foreach (var item in GetReferences(baseElements))
			{
				action(item.Item1, item.Item2);
			}
		}

		/// <summary>
		/// Gets the minimum needed nodes by heuristic.
		/// </summary>
		/// <returns>The minimum needed nodes by heuristic.</returns>
		/// <param name="elementNode">Element node.</param>
		/// <param name="minNr">Minimum nr.</param>
		/// <param name="neededNodes">Needed nodes.</param>
		public List<KeyValuePair<string, decimal>> GetNeededNodesByHeuristic(SchemaNodeBase elementNode, decimal minNr, List<KeyValuePair<string, decimal>> neededNodes = null)
		{
			if (neededNodes == null)
			{
				neededNodes = new List<KeyValuePair<string, decimal>>();
			}

			if (elementNode == null)
			{
				return neededNodes;
			}

			//If the element is a Multiplier Node we have to count the times it has to be added
			if (elementNode is SchemaMultiplierNode)
			{
				var node = elementNode as SchemaMultiplierNode;
				var nr = minNr * node.Min;
				// A zero minimum means the subtree is optional, so none of its elements are
				// required.
				if (nr > 0)
				{
					GetNeededNodesByHeuristic(node.Child, nr, neededNodes);
				}
			}
			else if (elementNode is SchemaElementNode)
			{
				//If the node is an element we have to add it our selfs
				var subOwnerNode = elementNode as SchemaElementNode;
				neededNodes.Add(new KeyValuePair<string, decimal>(subOwnerNode.Name, minNr));
			}
			else if (elementNode is SchemaSequenceNode)
			{
				//If the node is a sequence node we have to check every there
				(elementNode as SchemaSequenceNode).GetElement().ToList().ForEach(childNode => GetNeededNodesByHeuristic(childNode, minNr, neededNodes));
			}

			return neededNodes;
		}

		/// <summary>
		/// Automaticly adds the minimum necessary sub nodes so that the element is valid
		/// </summary>
		/// <param name="element"></param>
		public void CreateMinimumSubElementModel(IXmlElement element, Func<XmlModel, string, string> generateIds, SchemaElementNode schemaElement = null)
		{
			if (schemaElement == null)
			{
				schemaElement = XsdModel.GetSchemaElementFromNode(element);
			}

			var minNodes = GetNeededNodesByHeuristic(schemaElement.Child, 1);
			foreach (var minNode in minNodes)
			{
				for (var i = 0; i < minNode.Value; i++)
				{
					// DefaultIfEmpty(-1) gives -1 when the name is not addable, and that case
					// falls back to appending at the end.
					var index = GetAddablePosition(element, null, true).Where(g => g.Key.Equals(minNode.Key)).Select(g => g.Value).DefaultIfEmpty(-1).FirstOrDefault();
					if (index < 0)
					{
						index = element.Children.Count();
					}

					var newElement = AddElementToParent(minNode.Key, element, index, true, generateIds);
					// When the parent ignores history changes, the new element's recursive filling
					// runs under LockHistoryChanges, and the lock is disposed after the recursion.
					var disp = (IDisposable)null;
					if (element.IgnoreHistoryChanges)
					{
					disp = newElement.LockHistoryChanges();
					}

					CreateMinimumSubElementModel(newElement, generateIds);
					disp?.Dispose();
				}
			}
		}

		/// <summary>
		/// Generates the unique identifier.
		/// </summary>
		/// <returns>The unique identifier.</returns>
		public int GenerateUniqueId()
		{
			var idCounter = 1;
			XsdModel.GetAllElements().ToList().ForEach(e =>
			{
				e.Attributes.Where(a => a.IsGeneratedUniqueKeyId).SelectMany(node => GetElementsFromSchemaElement (e)
					.Select(el => el.GetAttribute(node.GetName(), false))).ToList().ForEach(s =>
				{
					if (s.StartsWith(Languages.Ixvetia.String0_29_OtherElement))
					{
						s = s.Substring(1);
					}

					var result = -1;
					if (int.TryParse(s, out result) && result > idCounter)
					{
						idCounter = result + 1;
					}
				});
			});
			return idCounter;
		}

		/// <summary>
		/// Adds the element to parent.
		/// </summary>
		/// <returns>The element to parent.</returns>
		/// <param name="elementName">Element name.</param>
		/// <param name="parentXPath">Parent XPath.</param>
		/// <param name="generateKeyIds">If set to <c>true</c> generate key identifiers.</param>
		/// <param name="generateIds">Generate identifiers.</param>
		/// <param name="addOnlyIfNotExisting"></param>
		public IXmlElement AddElementToParent(string elementName, string parentXPath, bool generateKeyIds, Func<XmlModel, string, string> generateIds, bool addOnlyIfNotExisting)
		{
			var parentElement = XMLDocument.EvaluateXPathSingleElement(parentXPath);
			if (parentElement != null)
			{
				return AddElementToParent(elementName, parentElement, generateKeyIds, generateIds, addOnlyIfNotExisting);
			}

			return null;
		}

		/// <summary>
		/// Positional variant of the XPath overload. It also returns null when the XPath matches
		/// nothing.
		/// </summary>
		public IXmlElement AddElementToParent(string elementName, string parentXPath, int position, bool generateKeyIds, Func<XmlModel, string, string> generateIds, bool isCloneTest = false)
		{
			var parentElement = XMLDocument.EvaluateXPathSingleElement(parentXPath);
			if (parentElement != null)
			{
				return AddElementToParent(elementName, parentElement, position, generateKeyIds, generateIds, isCloneTest);
			}

			return null;
		}

		/// <summary>
		/// Add new element to the parent element.
		/// </summary>
		/// <returns>Returns the added element.</returns>
		public IXmlElement AddElementToParent(string elementName, IXmlElement parent, bool generateKeyIds, Func<XmlModel, string, string> generateIds, bool addOnlyIfNotExisting = false)
		{
			if (addOnlyIfNotExisting)
			{
				var childElement = parent.Children.FirstOrDefault(p => string.Equals(p.Name, elementName));
				if (childElement != null)
				{
					return childElement;
				}
			}

			var position = GetAddablePosition(parent, parent, elementName, true);
			if (!position.HasValue)
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String16_4_CannotAdd, GetType()));
			}

			return AddElementToParent(elementName, parent, position.Value, generateKeyIds, generateIds);
		}

		/// <summary>
		/// Add new element to the parent element.
		/// </summary>
		/// <returns>Returns the added element.</returns>
		/// <param name="position">Position where to add the element.</param>
		/// <param name="elementName">Element name.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="generateKeyIds">If set to <c>true</c> generate key identifiers.</param>
		/// <param name="generateIds"></param>
		public IXmlElement AddElementToParent(string elementName, IXmlElement parent, int position, bool generateKeyIds, Func<XmlModel, string, string> generateIds, bool isCloneTest = false)
		{
			if (string.IsNullOrEmpty(elementName))
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String13_4_ElementNameNull, GetType()));
			}

			if (parent == null)
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String14_4_ParentNull, GetType()));
			}

			var childElement = parent.AddChildElement(elementName, position);

			var element = XsdModel.GetSchemaElementFromNode(childElement);
			if (!isCloneTest && element == null)
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String15_4_CoresponedNotFound, GetType(), elementName));
			}

			//Set whether history can be changed based on parent setting
			if (parent.IgnoreHistoryChanges)
			{
				childElement.IgnoreHistoryChanges = true;
			}

			if (generateKeyIds)
			{
				// Keys are generated only for the new element itself, non-recursively, and always
				// overwrite its current values.
				GenerateKeys(childElement, childElement, false, false, generateIds);
			}

			childElement.IgnoreHistoryChanges = false;
			return childElement;
		}

		/// <summary>
		/// Adds the element to parent.
		/// </summary>
		/// <returns>The element to parent.</returns>
		/// <param name="newElement">Element name.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="position">Position.</param>
		/// <param name="generateKeyIds">If set to <c>true</c> generate key identifiers.</param>
		public IXmlElement AddForeignDocumentElementToParent(IXmlElement newElement, IXmlElement parent, int position, bool generateKeyIds, Func<XmlModel, string, string> generateIds)
		{
			if (newElement == null)
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String18_4_ElementNameNull, GetType()));
			}

			if (parent == null)
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String14_4_ParentNull, GetType()));
			}

			var childElement = parent.AddChildElement(XMLDocument.ImportNode(newElement, true), position);

			if (generateKeyIds)
			{
				GenerateKeys(childElement, childElement, true, true, generateIds);
			}

			return childElement;
		}

		/// <summary>
		/// Gets the new generated identifier.
		/// </summary>
		/// <returns>The new generated identifier.</returns>
		public string GetNewGeneratedId(string addPrefix)
		{
			//xs:ID must start with character
			return string.Format(Languages.Ixvetia.String3_8_IxvetiaParameter, addPrefix, ++generatedIdCounter);
		}

		/// <summary>
		/// Generates the keys.
		/// </summary>
		/// <param name="rootElement">The root element to which the new nodes are added.</param>
		/// <param name="element">Element.</param>
		/// <param name="recursive">If set to <c>true</c> recursive.</param>
		/// <param name="onlyGenerateWhenIdExisting">If set to <c>true</c> only generate when identifier existing.</param>
		/// <param name="generateIds">Generate identifiers.</param>
		public void GenerateKeys(IXmlElement rootElement, IXmlElement element, bool recursive, bool onlyGenerateWhenIdExisting, Func<XmlModel, string, string> generateIds)
		{
			if (generateIds == null)
			{
				generateIds = delegate (XmlModel p, string q) { return p.GetNewGeneratedId(Languages.XmlModel.String19_26_Id); };
			}

			var schemaNode = XsdModel.GetSchemaElementFromNode(element);
			if (schemaNode == null)
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String15_4_CoresponedNotFound, GetType(), element.Name));
			}

			schemaNode.Attributes.Where(a => a.IsGeneratedUniqueKeyId).ToList().ForEach(attributeNode =>
			{
				if (attributeNode.Restriction != null)
				{
					return;
				}

				var currentValue = element.GetAttribute(attributeNode.GetName(), false);
				// In collision mode, a value already used by another element of the same name
				// anywhere in the document gets a new id. A non-empty value without a collision is
				// left unchanged.
				if (onlyGenerateWhenIdExisting && (!string.IsNullOrEmpty(currentValue)))
				{
					var multipleElementFound = false;
					foreach (var searchResult in element.OwnerDocument.DocumentElement.SearchValueInAttributesRecursive(currentValue))
					{
						if (searchResult.OwnerElement != element && searchResult.OwnerElement.Name.Equals(element.Name))
						{
							multipleElementFound = true;
						}
					}

					if (multipleElementFound)
					{
						var generatedValue = generateIds(this, attributeNode.GetName());
						// The element's own value is replaced before the search below, so that
						// search finds only other holders of the old value.
						element.SetAttribute(attributeNode.GetName(), generatedValue, false);

						// Only attributes inside rootElement's subtree are rewritten, and only
						// when all of their keys target this element's schema node. Example: an
						// imported Item with id "Id4" colliding with an existing Item gets a new
						// id, and references to "Id4" inside the imported subtree follow it.
						foreach (var foundAttribute in rootElement.SearchValueInAttributesRecursive(currentValue))
						{
							var attribute = XsdModel.GetSchemaElementFromNode(foundAttribute.OwnerElement).Attributes.Where(at => at.GetName().Equals(foundAttribute.Name)).FirstOrDefault();

							if (attribute != null)
							{
								var refs = XsdModel.GetKeyFromAttributeIfExist(attribute);
								if (refs != null && refs.Count > 0 && refs.All(node => node.TargetReferences.Any(a => a.AttributeNodeBase.SchemaElement == schemaNode)))
								{
									foundAttribute.Value = generatedValue;
								}
							}
						}
					}
				}
				else
				{
					// Outside collision mode, or when the value is empty, a new id always
					// overwrites the current one.
					element.SetAttribute(attributeNode.GetName(), generateIds(this, attributeNode.GetName()), false);
				}
			});

			if (recursive)
			{
				// The same rootElement is passed down, so reference rewriting stays inside the
				// subtree passed to the first call.
				element.Children.ToList().ForEach(c => GenerateKeys(rootElement, c, true, onlyGenerateWhenIdExisting, generateIds));
			}
		}

		/// <summary>
		/// Checks whether the element's children are valid.
		/// </summary>
		/// <returns>
		/// If it is valid <c>true</c> else <c>false</c>.
		/// </returns>
		/// <param name="xmlElement">XML element.</param>
		public bool CanRemoveElement(IXmlElement xmlElement, Func<XmlModel, string, string> generateIds)
		{
			return CanRemoveElements(new List<IXmlElement> { xmlElement }, generateIds);
		}

		/// <summary>
		/// Receives the trial parent and the original parent, and returns element names to append
		/// to the trial before it is checked again.
		/// </summary>
		public delegate List<string> ChangeParentIfCanNotRemove(IXmlElement parentClone, IXmlElement originalParent);

		/// <summary>
		/// Checks whether the elements children are valid.
		/// </summary>
		/// <returns>
		/// If it is valid <c>true</c> else <c>false</c>.
		/// </returns>
		/// <param name="xmlElement">XML element.</param>
		/// <param name="generateIds"></param>
		/// <param name="addElementsToParentIfFailed">A func which will be called with the created parent without the to draged childs and it's original parent</param>
		public bool CanRemoveElements(List<IXmlElement> xmlElement, Func<XmlModel, string, string> generateIds, ChangeParentIfCanNotRemove addElementsToParentIfFailed = null)
		{
			if (xmlElement.Count <= 0 || xmlElement.Any(a => XMLDocument.DocumentElement.Equals(a.Parent)))
			{
				return false;
			}

			foreach (var p in xmlElement.Select(o => o.Parent).Distinct())
			{
				if (p == null)
				{
					return false;
				}

				var xmlElementsOfParent = xmlElement.Where(m => m.Parent == p).ToList();
				var clone = p.GetCloneWithoutChildElements(xmlElementsOfParent);
				if (clone == null)
				{
					throw new XmlSchemaException(string.Format(Languages.XmlModel.String24_4_CannotCreateClone, p.Name));
				}

				if (!IsElementValidBySubElements(clone, p, true))
				{
					// On failure the optional delegate may supply names to append to the clone,
					// and the clone is validated once more. If it is still invalid, the result is
					// false.
					if (addElementsToParentIfFailed != null)
					{ //If we have a function which can provide some additional elements
						foreach (var childName in addElementsToParentIfFailed(clone, p))
						{
							AddElementToParent(childName, clone, clone.Children.Count() + 1, false, generateIds);
						}
						//after we tryed to add some we have to check again
						if (IsElementValidBySubElements(clone, p, true))
						{
							continue;
						}
						return false;
					}
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Removes the element from the parent.
		/// </summary>
		/// <returns>Return the element's parent from which it has been removed.</returns>
		/// <param name="removeXMLNode">Remove XML node.</param>
		public IXmlElement RemoveElementFromParent(IXmlElement removeXMLNode)
		{
			if (removeXMLNode is null)
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String25_4_XmlElement, GetType()));
			}

			var parent = removeXMLNode.Parent;

			if (removeXMLNode.Parent == null)
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String26_4_CannotRemovedElement, GetType(), removeXMLNode.Name));
			}

			removeXMLNode.Parent.RemoveChild(removeXMLNode);
			return parent;
		}

		/// <summary>
		/// Get the attribute elements of the XmlSchemaAttribute objects
		/// </summary>
		/// <returns>The schema attributes.</returns>
		/// <param name="element">Element.</param>
		public Collection<AttributeNodeBase> GetSchemaAttributes(IXmlElement element)
		{
			var schemaElement = XsdModel.GetSchemaElementFromNode(element);

			if (schemaElement == null)
			{
				throw new XmlSchemaException(string.Format(Languages.XmlModel.String27_4_InvalidSchemaParameter, GetType(), element));
			}

			return schemaElement.Attributes;
		}

		/// <summary>
		/// Gets the key targets.
		/// </summary>
		/// <returns>The key targets.</returns>
		/// <param name="element">Element.</param>
		/// <param name="attributeName">Attribute name.</param>
		public List<KeyRefTarget> GetKeyTargets(IXmlElement element, string attributeName)
		{
			if (XsdModel == null)
			{
				return null;
			}

			var node = XsdModel.GetSchemaElementFromNode(element);

			if (node == null)
			{
				return null;
			}

			var attribute = node.Attributes.Where(a => a.GetName().Equals(attributeName)).FirstOrDefault();

			if (attribute == null || !(attribute.Restriction is SchemaRestrictionReferenceKeys))
			{
				return null;
			}

			var refs = XsdModel.GetKeyFromAttributeIfExist(attribute);
			if (refs == null)
			{
				return null;
			}

			// The query is lazy, so it is evaluated only when the multiple-values check below does
			// not return.
			var enumerable = refs.Select((KeyNode arg) => GetKeyRefTargets(element, arg, element.GetAttribute(attributeName, false)));

			if (string.Equals(element.GetAttribute(attributeName, false), BralemexSchemaConstants.MultipleValuesString))
			{
				return null;
			}

			return enumerable.Where(a => a != null).ToList();
		}

		/// <summary>
		/// Gets the key reference targets.
		/// </summary>
		/// <returns>The targets that are found for every key of the attribute.</returns>
		public List<KeyRefTarget> GetKeyRefTargets(IXmlElement baseElement, AttributeNodeBase attribute)
		{
			var refs = XsdModel.GetKeyFromAttributeIfExist(attribute);

			if (refs == null || refs.Count == 0)
			{
				return null;
			}

			var enumerable = refs.Select((KeyNode arg) => GetKeyRefTargets(baseElement, arg)).ToList();

			return enumerable.SelectMany(i => i.Where(j =>
			{
				return enumerable.All(k => k.Any(m => string.Equals(m.TargetAttribute.Value, j.TargetAttribute.Value)));
			})).DistinctBy(l => l.TargetAttribute.Value).ToList();
		}

		/// <summary>
		/// Returns the first target of the key whose attribute value equals key, or null when none
		/// does.
		/// </summary>
		private KeyRefTarget GetKeyRefTargets(IXmlElement base1, KeyNode node, string key)
		{
			return GetKeyRefTargets(base1, node).Where(t => t.TargetAttribute.Value.Equals(key)).FirstOrDefault();
		}

		/// <summary>
		/// Gets the key ref targets.
		/// </summary>
		/// <returns>The key ref targets.</returns>
		/// <param name="base1">Base1.</param>
		/// <param name="node">Node.</param>
		private List<KeyRefTarget> GetKeyRefTargets(IXmlElement base1, KeyNode node)
		{
			var list = new List<KeyRefTarget>();

			foreach (var target in node.TargetReferences)
			{
				// A null base1 gives a null root, and GetElementsFromSchemaElement then falls back
				// to XMLDocument's root.
				foreach (var el in GetElementsFromSchemaElement(target.AttributeNodeBase.SchemaElement, base1?.OwnerDocument?.DocumentElement).Distinct())
				{
					if (el.HasAttribute(target.AttributeNodeBase.GetName()))
					{
						if (target.BaseElement != null && base1 != null)
						{
							var depth = target.BaseElement.GetElementPath().Count;

							var baseElement = base1.GetXmlElementAtDepth(depth);
							var targetElement = el.GetXmlElementAtDepth(depth);

							if (baseElement == null || !baseElement.Equals(targetElement))
							{
								continue;
							}
						}

						list.Add(new KeyRefTarget(base1, el, el.GetAttributeNode(target.AttributeNodeBase.GetName())));
					}
				}
			}

			// Tuple equality is structural, so duplicates are removed by the pair of target
			// element and target attribute.
			return list.DistinctBy(i => new Tuple<IXmlElement, IXmlAttribute>(i.TargetElement, i.TargetAttribute)).ToList();
		}

		/// <summary>
		/// Finds every element whose ancestor chain matches the schema element's name path,
		/// starting from documentElement or, when that is null, from the root.
		/// </summary>
		public List<IXmlElement> GetElementsFromSchemaElement(SchemaElementNode element, IXmlElement documentElement = null)
		{
			if (documentElement == null)
			{
				documentElement = XMLDocument.DocumentElement;
			}

			var list = new List<IXmlElement>();
			GetElementsFromSchemaElement(list, element.GetNamePath(), documentElement);
			return list;
		}

		/// <summary>
		/// Walks down by matching one name per level. Example: for the path [Root, Group, Item], a
		/// root named Root recurses into its children with [Group, Item], and every Item under a
		/// Group is collected. A node whose name differs ends that branch.
		/// </summary>
		private void GetElementsFromSchemaElement(List<IXmlElement> list, Collection<string> paths, IXmlElement currentNode)
		{
			if (paths.Count == 0)
			{
				return;
			}

			var currentPath = paths[0];

			if (currentNode != null && string.Equals(currentNode.Name, currentPath))
			{
				if (paths.Count == 1)
				{
					list.Add(currentNode);
				}

				// The path is copied before its head is removed, so sibling branches never share a
				// changed collection.
				paths = new Collection<string>(paths);
				paths.RemoveAt(0);

				foreach (var child in currentNode.Children)
				{
					GetElementsFromSchemaElement(list, paths.ToList().ConvertAll(s => s).ToCollection(), child);
				}
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Gets the addable position of the given name
		/// </summary>
		/// <returns>The addable position.</returns>
		/// <param name="element">Element.</param>
		/// <param name="name">Name.</param>
		public int? GetAddablePosition(IXmlElement element, IXmlElement orignalElement, string name, bool useHeuristic = true)
		{
			var schemaPosition = GetAddablePosition(element, orignalElement, useHeuristic);
			if (schemaPosition != null && schemaPosition.ContainsKey(name))
			{
				return schemaPosition[name];
			}

			return null;
		}

		/// <summary>
		/// Gets the addable position.
		/// </summary>
		/// <returns>A dictionary with nodes name as key and the position as value. -1 if it can be added at the end.</returns>
		/// <param name="element">Element.</param>
		/// <param name="orignalElement">if set to <c>true</c> original element.</param>
		public Dictionary<string, int> GetAddablePosition(IXmlElement element, IXmlElement orignalElement = null, bool useHeuristic = true)
		{
			if (orignalElement == null)
			{
				orignalElement = element;
			}

			if (element == null)
			{
				throw new Exception("Element should not be null");
			}

			Dictionary<string, int> positions = null;

			TimeHelper.MeasureTimeDebug(() =>
			{
				var barElement = XsdModel.GetSchemaElementFromNode(orignalElement);

				if (barElement == null)
				{
					throw new XmlSchemaException(string.Format(Languages.XmlModel.String2_4_CannotFindSchemaNode, element));
				}

				var machine = new DFAMachine(barElement.Child);

				// Elements of the heuristic shape use the range walk in add mode. All others get
				// their positions from the DFA run over the current child names.
				if (useHeuristic && IsChoiceOrElementMultiplierNodeHeuristic(barElement))
				{
					positions = GetElementCounterDictionary(barElement, element, true);
					return;
				}

				var d = machine.GetAddablePositions(element.Children.Select(c => c.Name).ToCollection());
				positions = d;
			}, $"{nameof(GetAddablePosition)}: Get all possible add-positions from node {element.Name} | " + nameof(useHeuristic) + ": " + useHeuristic, true);
			return positions;
		}

		/// <summary>
		/// Checks whether the element is allready full and contains everything.
		/// </summary>
		/// <returns><c>true</c> if is element valid by sub elements the specified node; otherwise, <c>false</c>.</returns>
		/// <param name="node">Node.</param>
		/// <param name="orginalNode"></param>
		public bool IsElementValidBySubElements(IXmlElement node, IXmlElement orginalNode = null, bool useHeuristic = true, bool logExeptionOnFalse = false)
		{
			if (node == null)
			{
				return false;
			}

			var result = false;

			TimeHelper.MeasureTimeDebug(() =>
			{
				var schema = XsdModel.GetSchemaElementFromNode(orginalNode == null ? node : orginalNode);

				if (schema == null)
				{
					throw new XmlSchemaException(string.Format(Languages.XmlModel.String28_4_CannotFindSchemaNode, node));
				}

				if (useHeuristic && IsChoiceOrElementMultiplierNodeHeuristic(schema))
				{
					result = (GetElementCounterDictionary(schema, node, false) != null);
					return;
				}

				var machine = new DFAMachine(schema.Child);

				result = machine.CanSymbolsBeExecuted(node.Children.Select(e => e.Name).ToCollection());
			}, $"{nameof(IsElementValidBySubElements)}: For node {node.Name} | " + nameof(useHeuristic) + ": " + useHeuristic, true);
			if (!result && logExeptionOnFalse)
				log.Error($"{nameof(IsElementValidBySubElements)}: the sub elements of {node.Name} do not fit its schema node");
			return result;
		}

		/// <summary>
		/// Deletes the document file.
		/// </summary>
		public void Remove()
		{
			File.Delete(this.documentpath);
		}

		/// <summary>
		/// Save the document at the original path.
		/// </summary>
		public void Save(IUIThreadDispatcher uiDispatcher, INotificationService notificationService, ConfigurationProfile configuration, IProjectConfiguration projectConfig, IValidationErrorFactory validationErrorFactory)
		{
			SaveAs(uiDispatcher, notificationService, configuration, projectConfig, documentpath, validationErrorFactory);
		}

		/// <summary>
		/// Saves document under the given path.
		/// </summary>
		/// <param name="path">Path.</param>
		public void SaveAs(IUIThreadDispatcher uiDispatcher, INotificationService notificationService, ConfigurationProfile configuration, IProjectConfiguration projectConfig, string path, IValidationErrorFactory validationErrorFactory)
		{
			var errors = new ObservableCollection<ValidationError>();
			var warnings = new ObservableCollection<ValidationError>();
			ValidateDocumentAgainstSchema(uiDispatcher, notificationService, configuration, projectConfig, validationErrorFactory, (re, wa) => { }, errors, warnings);

			if (!CollectionHelper.IsEmpty(errors))
			{
				throw new XmlSchemaException(string.Format(GlobalisationHelper.LocaliseString(Languages.XmlModel.String29_7_InvalidData), Path.GetFileName(path)));
			}

			FileHelper.TrySetFileNotReadOnly(path);

			if (!FileHelper.CheckFileAccessWrite(path))
			{
				throw new XmlSchemaException(Languages.XmlModel.String31_4_NoPermissions + path);
			}

			File.WriteAllText(path, XMLDocument.DocumentElement.GetXmlElementString());

			FileHelper.TrySetFileReadOnly(path);

			// The stored path changes only after the write has succeeded, so a failed save keeps
			// the old path.
			this.documentpath = path;
		}
	}
}
