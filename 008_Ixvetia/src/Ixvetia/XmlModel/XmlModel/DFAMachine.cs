/*
 * Builds a state graph from a schema parse tree and then tests element-name sequences against it.
 * The constructor creates a start state and a final state, then expands each parse-tree node
 * between a pair of states. Element nodes add labeled transitions, sequences chain through fresh
 * states, composite nodes fan out in parallel, and multipliers add epsilon skips and loops. Every
 * state is numbered from one shared counter and kept in allNodes. CanSymbolsBeExecuted and
 * GetAddablePositions search the graph depth first from the start state, and
 * CollectPositionsFromStart lists the names that may follow a full sequence, using a visited set
 * it clears before each run.
 */
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using System;
using Ixvetia.Shared.Exceptions;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.XmlModel.Model;
using AttributeMerging;

namespace Ixvetia.XmlModel.XmlModel
{
    public class DFAMachine
    {
        /// <summary>
        /// Next number handed out by GetNextState; in the constructor the start and final states
        /// take 0 and 1, since the counter begins at zero.
        /// </summary>
        private long _currentStateNumber = 0;

        internal SchemaDfaNode startNode;
        internal SchemaDfaNode finalNode;

        internal long GetNodeCounter()
        {
            return _currentStateNumber;
        }

        internal void SetNodeCounter(long value)
        {
            _currentStateNumber = value;
        }

        public SchemaDfaNode InitNode
        {
            get { return startNode; }
        }

        internal SchemaDfaNode GetFinalNode()
        {
            return finalNode;
        }

        /// <summary>
        /// Every state created through GetNextState; GetAddablePositions reads the labels of all
        /// their outgoing transitions as candidate element names.
        /// </summary>
        internal HashSet<SchemaDfaNode> allNodes = new HashSet<SchemaDfaNode>();

        /// <summary>
        /// Pairs of epsilon target and remaining symbol count already expanded by the private
        /// GetAddablePositions, so an epsilon cycle is entered once per count; it is shared by the
        /// whole recursion and must be cleared before each run.
        /// </summary>
        private readonly HashSet<Tuple<SchemaDfaNode, int>> _visitedEpsilonTargets = new HashSet<Tuple<SchemaDfaNode, int>>();

        public DFAMachine(SchemaNodeBase node)
        {
            startNode = GetNextState(false);
            finalNode = GetNextState(true);

            // The whole parse tree is expanded between these two states, so every accepting path
            // leads from startNode to finalNode.
            CreateNodeFromParseTree(startNode, finalNode, node);
        }

        /// <summary>
        /// Only checks whether the transition is already in the path list, relying on
        /// DfaTransition's equality.
        /// </summary>
        private bool AreDfaTransitionListsEqual(Collection<DfaTransition> collector, DfaTransition transition)
        {
            return collector.Contains(transition);
        }

        /// <summary>
        /// Returns the collection from CollectionHelper.ToCollection with the transition appended
        /// when not already present, so a transition appears at most once per path list.
        /// </summary>
        private Collection<DfaTransition> AddToDfaTransitionList(Collection<DfaTransition> collector, DfaTransition transition)
        {
            var result = CollectionHelper.ToCollection(collector);
            if (!result.Contains(transition))
            {
                result.Add(transition);
            }
            return result;
        }

        public Dictionary<string, int> GetAddablePositions(string[] currentSymbols)
        {
            return GetAddablePositions(
                CollectionHelper.ToCollection(currentSymbols)
            );
        }

        /// <summary>
        /// Clears the visited set, then starts from a transition pointing at the start state, so
        /// the walk begins with the start state's outgoing transitions; every reported label maps
        /// to currentSymbols.Count, the append position.
        /// </summary>
        internal Dictionary<string, int> CollectPositionsFromStart(Collection<string> currentSymbols)
        {
            var initTransition = new DfaTransition(startNode, false);
            _visitedEpsilonTargets.Clear();
            return GetAddablePositions(initTransition, currentSymbols.Count, currentSymbols);
        }

        /// <summary>
        /// Epsilon transitions are recursed into with the same symbols, and a label equal to the
        /// first symbol is recursed into with the rest. Once no symbols remain, each labeled
        /// transition is recorded with currentElementPosition. Branch results are merged, a later
        /// branch overwriting an equal key, and the result is empty when nothing fits.
        /// </summary>
        private Dictionary<string, int> GetAddablePositions(DfaTransition currentTransition, int currentElementPosition, Collection<string> nextTransitions)
        {
            var addablePositions = new Dictionary<string, int>();

            var simulatedNextStates = currentTransition.GetTarget().Next.ToList();

            foreach (var nextSimulatedTransition in simulatedNextStates)
            {
                if (string.IsNullOrEmpty(nextSimulatedTransition.label))
                {
                    // HashSet.Add returns false for a pair already seen; keying on the remaining
                    // count lets a state be revisited after more symbols are consumed while
                    // stopping an epsilon cycle at one count.
                    if (!_visitedEpsilonTargets.Add(Tuple.Create(nextSimulatedTransition.GetTarget(), nextTransitions.Count)))
                    {
                        continue;
                    }
                    var possibleAdditionalTransitions = GetAddablePositions(nextSimulatedTransition, currentElementPosition, CollectionHelper.ToCollection(nextTransitions));
                    if (possibleAdditionalTransitions != null && possibleAdditionalTransitions.Count > 0)
                    {
                        foreach (var pat in possibleAdditionalTransitions.Keys)
                        {
                            addablePositions[pat] = possibleAdditionalTransitions[pat];
                        }
                    }
                    continue;
                }
                // All symbols are consumed, so this label can be appended after them.
                if (nextTransitions.Count <= 0)
                {
                    addablePositions[nextSimulatedTransition.label] = currentElementPosition;
                }
                else if (nextTransitions[0].Equals(nextSimulatedTransition.label))
                {
                    var possibleAdditionalTransitions = GetAddablePositions(nextSimulatedTransition, currentElementPosition, CollectionHelper.ToCollection(nextTransitions.Skip(1)));
                    if (possibleAdditionalTransitions != null && possibleAdditionalTransitions.Count > 0)
                    {
                        foreach (var pat in possibleAdditionalTransitions.Keys)
                        {
                            addablePositions[pat] = possibleAdditionalTransitions[pat];
                        }
                    }
                }
            }
            return addablePositions;

        }

        /// <summary>
        /// Maps each element name to the index at which it can be inserted into currentSymbols.
        /// Names already matched inside a repeat loop come from GetPosition. Every other label in
        /// the graph is tried at indices 0 through Count and keeps the first index where the
        /// sequence is still accepted; names with no valid index are left out.
        /// </summary>
        public Dictionary<string, int> GetAddablePositions(Collection<string> currentSymbols)
        {
            // Null when the current symbols are not accepted, which leaves only inserted names to
            // be found.
            var addablePositionDictionary = GetPosition(InitNode, currentSymbols);
            if (addablePositionDictionary == null)
            {
                addablePositionDictionary = new Dictionary<string, int>();
            }

            var possibleNextDfaTransitionNames = new HashSet<string>();
            foreach (var additionalState in allNodes.SelectMany(a => a.Next))
            {
                if (!string.IsNullOrEmpty(additionalState.label) && !addablePositionDictionary.ContainsKey(additionalState.label))
                {
                    possibleNextDfaTransitionNames.Add(additionalState.label);
                }
            }
            foreach (var nextElementName in possibleNextDfaTransitionNames)
            {
                // Example: symbols [a, b] and candidate c try [c, a, b] at i = 0, then [a, c, b],
                // then [a, b, c]; if only the last is accepted, 2 - 2 = 0 is stored.
                for (int i = 0; i <= currentSymbols.Count; i++)
                {
                    Collection<string> list = CollectionHelper.ToCollection(currentSymbols);
                    list.Insert(i, nextElementName);

                    if (CanSymbolsBeExecuted(list))
                    {
                        // Stored as distance from the end, the same form GetPosition uses, so both
                        // kinds convert alike below; no duplicate key arises because candidates
                        // exclude keys already present.
                        addablePositionDictionary.Add(nextElementName, currentSymbols.Count - i);
                        break;
                    }
                }
            }
            var result = new Dictionary<string, int>();
            foreach (var item in addablePositionDictionary.Keys)
            {
                // Converts back to a forward index: the c example gives 2 - 0 = 2, and a name
                // GetPosition recorded when one symbol, itself, remained gives 2 - 1 = 1.
                result.Add(item, currentSymbols.Count - addablePositionDictionary[item]);
            }

            return result;
        }

        /// <summary>
        /// Checks if the Symbols will Fit the Regex of the Element, if it can be addended to check if the regex doesnt work.
        /// </summary>
        /// <param name="symbols">the List of the symbols of the element not including the id of the current element to check.</param>
        /// <returns>true if the regex should match with the current list of symbols, otherwise false.</returns>
        public bool CanSymbolsBeExecuted(string[] symbols)
        {
            return CanSymbolsBeExecuted(CollectionHelper.ToCollection(symbols));
        }

        /// <summary>
        /// A sequence is accepted exactly when GetPosition finds a path; the positions dictionary
        /// it returns may be empty.
        /// </summary>
        public bool CanSymbolsBeExecuted(Collection<string> symbols)
        {
            return GetPosition(InitNode, symbols) != null;
        }

        private Dictionary<string, int> GetPosition(SchemaDfaNode state, Collection<string> symbols)
        {
            return GetPosition(new Collection<DfaTransition>(), new Dictionary<string, int>(), state, symbols);
        }

        /// <summary>
        /// Depth-first search that consumes symbols along labeled transitions and returns the
        /// positions of the first path ending with no symbols left, or null when none exists;
        /// passed holds the transitions taken on the current path.
        /// </summary>
        private Dictionary<string, int> GetPosition(Collection<DfaTransition> passed, Dictionary<string, int> positions, SchemaDfaNode currentNode, Collection<string> symbols)
        {
            // Success needs every symbol consumed and either no transition list or an end state.
            if (symbols.Count == 0 && (currentNode.transitions == null || currentNode.GetIsEndNode()))
            {
                return positions;
            }

            foreach (var nextTransition in currentNode.Next)
            {
                if (string.IsNullOrEmpty(nextTransition.label)) // epsilon
                {
                    // Epsilon transitions are followed when allowed, and in this file only the
                    // back edge for unbounded repeats is created with true, or when not yet taken
                    // on this path, so other epsilon edges are not replayed endlessly; a failed
                    // branch falls through to the checks below.
                    if (nextTransition.GetIsAllowed() ||
                        !AreDfaTransitionListsEqual(passed, nextTransition))
                    {
                        var result = GetPosition(AddToDfaTransitionList(passed, nextTransition), positions,
                        nextTransition.GetTarget(),
                        symbols);
                        if (result == null)
                        {
                            continue;
                        }
                        return result;
                    }
                }
                // Skips a non-allowed transition already taken on this path whose target has no
                // allowed outgoing transition, so a dead end is not re-entered.
                if (!nextTransition.GetIsAllowed() && nextTransition.GetTarget().transitions.Where(a => a.GetIsAllowed()).Count() <= 0 && AreDfaTransitionListsEqual(passed, nextTransition))
                {
                    continue;
                }

                if (symbols.Count > 0 && symbols[0].Equals(nextTransition.label))
                {
                    if (!positions.ContainsKey(nextTransition.label))
                    {
                        // Records the name only when its target has an allowed transition back to
                        // the current state, as for a single element under an unbounded repeat;
                        // the value counts remaining symbols including this one. ToDictionary
                        // makes a new dictionary, so sibling branches keep the old one.
                        if (nextTransition.GetTarget().transitions.Count(a => a.GetTarget() == currentNode && a.GetIsAllowed()) > 0)
                        {
                            positions = positions.ToDictionary(a => a.Key, a => a.Value);
                            positions.Add(nextTransition.label, symbols.Count);
                        }

                    }

                    // Consumes one symbol and continues from the target; the first successful
                    // branch wins.
                    var lastResult = GetPosition(AddToDfaTransitionList(passed, nextTransition), positions, nextTransition.GetTarget(), CollectionHelper.ToCollection(symbols.Skip(1)));
                    if (lastResult != null)
                    {
                        return lastResult;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Numbers the state from the counter, increments the counter and registers the state in
        /// allNodes.
        /// </summary>
        private SchemaDfaNode GetNextState(bool isEndState)
        {
            SchemaDfaNode nextState = null;
            var stateNumber = _currentStateNumber;
            _currentStateNumber = _currentStateNumber + 1L;
            nextState = new SchemaDfaNode(stateNumber, isEndState);
            allNodes.Add(nextState);
            return nextState;
        }

        internal void PrintNodes()
        {
            Console.WriteLine(string.Join(Globalisation.Messages.Blanks, allNodes));

            foreach (var node in allNodes)
            {
                Console.WriteLine(node.FormatTransitions());
            }
        }

        /// <summary>
        /// Each child is expanded between the same two states, so a path through any one child
        /// connects them; an empty node throws.
        /// </summary>
        private void CreateDFAFromCompositeNode(SchemaDfaNode startState, SchemaDfaNode endState, CompositeNode compositeNode)
        {
            if (compositeNode.GetChildren().Count <= 0)
            {
                throw new XmlSchemaException(Globalisation.Messages.CompositeNodeBlank);
            }

            for (int i = 0; i < compositeNode.GetChildren().Count; i++)
            {
                CreateNodeFromParseTree(startState, endState, compositeNode.GetChildren()[i]);
            }
        }

        private void CreateDFAFromSchemaSequenceNode(SchemaDfaNode startState, SchemaDfaNode endState, SchemaSequenceNode schemaSequenceNode)
        {
            if (schemaSequenceNode.GetChildren().Count <= 0)
            {
                throw new XmlSchemaException(Globalisation.Messages.SchemaSequenceNodeBlank);
            }

            // Example with children a, b, c: start -a-> s1 -b-> s2 -c-> end, where s1 and s2 are
            // fresh and only the last child ends at endState.
            SchemaDfaNode intermediateStartState = startState;
            for (int i = 0; i < schemaSequenceNode.GetChildren().Count; i++)
            {
                SchemaDfaNode intermediateEndState = i == schemaSequenceNode.GetChildren().Count - 1 ? endState : GetNextState(false);
                CreateNodeFromParseTree(intermediateStartState, intermediateEndState, schemaSequenceNode.GetChildren()[i]);
                intermediateStartState = intermediateEndState;
            }
        }

        private void CreateDFAFromSchemaMultipierNode(SchemaDfaNode startState, SchemaDfaNode endState, SchemaMultiplierNode schemaMultiplierNode)
        {
            // An epsilon transition lets a zero minimum skip the child entirely.
            if (schemaMultiplierNode.Min == decimal.Zero)
            {
                startState.AddTransition(endState, false);
            }
            if (schemaMultiplierNode.Min == decimal.One && schemaMultiplierNode.Max == decimal.One)
            {
                CreateNodeFromParseTree(startState, endState, schemaMultiplierNode.Child);
            }
            else if (schemaMultiplierNode.Min == decimal.Zero && schemaMultiplierNode.Max == decimal.One)
            {
                if (schemaMultiplierNode.Child != null)
                {
                    CreateNodeFromParseTree(startState, endState, schemaMultiplierNode.Child);
                }
            }
            else if (schemaMultiplierNode.Child != null)
            {
                // All but one of the Min required copies are chained through fresh states first,
                // so the end is reached only after Min passes.
                for (int j = 1; j < schemaMultiplierNode.Min; j++)
                {
                    // Example: Min = 3 chains two copies start -> r1 -> r2, leaving startState at
                    // r2 for the last copy.
                    var requiredState = GetNextState(false);
                    CreateNodeFromParseTree(startState, requiredState, schemaMultiplierNode.Child);
                    startState = requiredState;
                }
                // When Max is decimal.MaxValue, one more copy reaches endState and an allowed
                // epsilon edge from endState back to startState lets it repeat without limit.
                if (schemaMultiplierNode.Max == decimal.MaxValue)
                {
                    CreateNodeFromParseTree(startState, endState, schemaMultiplierNode.Child);
                    // The only transition created with true in this file; GetPosition may follow
                    // it repeatedly and uses it to record positions.
                    endState.AddTransition(startState, true);
                }
                else
                {
                    var intermediateState = GetNextState(false);
                    // Each of the Max passes adds an epsilon edge from intermediateState back to
                    // startState and another copy of the child from startState to
                    // intermediateState. For Min 2 and Max 3 this gives one required copy start ->
                    // r1, then three passes between r1 and the intermediate state, then its exit
                    // to endState.
                    for (int j = 0; j < schemaMultiplierNode.Max; j++)
                    {
                        intermediateState.AddTransition(startState, false);
                        CreateNodeFromParseTree(startState, intermediateState, schemaMultiplierNode.Child);
                    }
                    intermediateState.AddTransition(endState, false);
                }
            }
        }

        private void CreateDFAFromSchemaElementNode(SchemaDfaNode startState, SchemaDfaNode endState, SchemaElementNode schemaElementNode)
        {
            startState.AddLabeledTransition(endState, false, schemaElementNode.Name);
        }

        /// <summary>
        /// Dispatches on node type; a null node becomes a plain epsilon transition, and an
        /// unrecognised type throws with the node appended to the message.
        /// </summary>
        private void CreateNodeFromParseTree(SchemaDfaNode startState, SchemaDfaNode endState, SchemaNodeBase node)
        {
            if (node is SchemaSequenceNode)
            {
                CreateDFAFromSchemaSequenceNode(startState, endState, node as SchemaSequenceNode);
            }
            else if (node is SchemaElementNode)
            {
                CreateDFAFromSchemaElementNode(startState, endState, node as SchemaElementNode);
            }
            else if (node is CompositeNode)
            {
                CreateDFAFromCompositeNode(startState, endState, node as CompositeNode);
            }
            else if (node is SchemaMultiplierNode)
            {
                CreateDFAFromSchemaMultipierNode(startState, endState, node as SchemaMultiplierNode);
            }
            else if (node == null)
            {
                startState.AddTransition(endState, false);
            }
            else
            {
                throw new XmlSchemaException(Globalisation.Messages.CreateDfaExcpetion + node);
            }
        }
    }
}
