/*
 * Supplies fixed identifier strings for editing-related buttons and commands through a nested
 * static class of read-only properties. Each getter returns a string literal spelled exactly like
 * its own property name, so a caller writes a compile-checked member access instead of retyping
 * the text. The classes hold no fields and no state, so properties can be read in any order, from
 * any thread, any number of times, with no setup call first. Because both classes are partial,
 * other declarations may add members to the same classes, and a name repeated there would fail to
 * compile.
 */
namespace ArcGIS.Desktop.Framework
{
	/// <summary>
	/// The root static class for all the IDs used within DAML.xml files.
	/// </summary>
	public static partial class DAML
	{
		public static partial class Button
		{
			/// <summary>
			/// Each entry is a get-only static property rather than a const field. Its value is
			/// therefore not a constant expression: it cannot serve as a switch case label or an
			/// attribute argument, and it is compared at run time with == or string.Equals.
			/// </summary>
			public static string esri_editing_ExtendTrimFeatures
			{
				// The getter takes no arguments, touches no state and has no failure path; it
				// cannot return null or an empty string.
				get
				{
					// The literal is written out by hand, not produced by nameof. A rename of the
					// property changes the member name but leaves this text unchanged, so the two
					// stay equal only if both are edited together. C# interns string literals, so
					// repeated reads return the same instance.
					return "esri_editing_ExtendTrimFeatures";
				}
			}
			/// <summary>
			/// String equality with == is ordinal and case-sensitive, so
			/// "esri_editing_bufferfeatures" in lower case would not match this value.
			/// </summary>
			public static string esri_editing_BufferFeatures
			{
				get
				{
					return "esri_editing_BufferFeatures";
				}
			}
			/// <summary>
			/// The text after the 13-character "esri_editing_" prefix is the command part:
			/// "esri_editing_SplitCommand".Substring(13) gives "SplitCommand".
			/// </summary>
			public static string esri_editing_SplitCommand
			{
				get
				{
					return "esri_editing_SplitCommand";
				}
			}
			/// <summary>
			/// Each literal appears exactly once in this class, so two properties here never return
			/// the same text.
			/// </summary>
			public static string esri_editing_RightAngleCommand
			{
				get
				{
					return "esri_editing_RightAngleCommand";
				}
			}
			/// <summary>
			/// This value and the next one share the "esri_editing_Align" start but differ after
			/// it, so a prefix test on "esri_editing_Align" matches both.
			/// </summary>
			public static string esri_editing_AlignEdgeCommand
			{
				get
				{
					return "esri_editing_AlignEdgeCommand";
				}
			}
			public static string esri_editing_AlignFeaturesCommand
			{
				get
				{
					return "esri_editing_AlignFeaturesCommand";
				}
			}
			/// <summary>
			/// The property is static, so it is read as DAML.Button.esri_editing_StretchTopology
			/// with no instance and no construction step.
			/// </summary>
			public static string esri_editing_StretchTopology
			{
				get
				{
					return "esri_editing_StretchTopology";
				}
			}
			/// <summary>
			/// Like the entries around it, this getter returns a fresh read of a literal; nothing
			/// is cached or computed, so reading it costs only the return.
			/// </summary>
			public static string esri_editing_UtilityDisconnect
			{
				get
				{
					return "esri_editing_UtilityDisconnect";
				}
			}
			/// <summary>
			/// The getter body is a single return statement; no branch or lookup can yield a
			/// different string under any condition.
			/// </summary>
			public static string esri_editing_PlanarizeLineFeatures
			{
				get
				{
					return "esri_editing_PlanarizeLineFeatures";
				}
			}
			/// <summary>
			/// This value and esri_editing_MoveToContextMenuItem further down are separate strings;
			/// neither is a prefix of the other, since one ends in "Features" and the other in
			/// "ContextMenuItem".
			/// </summary>
			public static string esri_editing_MoveToFeatures
			{
				get
				{
					return "esri_editing_MoveToFeatures";
				}
			}
			public static string esri_editing_ExplodeFeatures
			{
				get
				{
					return "esri_editing_ExplodeFeatures";
				}
			}
			/// <summary>
			/// Compared with esri_editing_ExplodeFeatures just above, this literal has
			/// "InteractiveExplode" after the prefix, so the two never compare equal.
			/// </summary>
			public static string esri_editing_InteractiveExplode
			{
				get
				{
					return "esri_editing_InteractiveExplode";
				}
			}
			public static string esri_editing_ConstructPolygons
			{
				get
				{
					return "esri_editing_ConstructPolygons";
				}
			}
			/// <summary>
			/// The order of properties in this class carries no meaning; the getters are
			/// independent, and moving one changes nothing that calls it.
			/// </summary>
			public static string esri_editing_MergeFeatures
			{
				get
				{
					return "esri_editing_MergeFeatures";
				}
			}
			/// <summary>
			/// "esri_editing_ValidateParcel" is a prefix of the next value,
			/// "esri_editing_ValidateParcelExtent". A StartsWith test against this string therefore
			/// matches both, while == matches only this one.
			/// </summary>
			public static string esri_editing_ValidateParcel
			{
				get
				{
					return "esri_editing_ValidateParcel";
				}
			}
			/// <summary>
			/// Returns the longer of the two ValidateParcel strings; an exact comparison is the
			/// only way to tell it apart from the shorter one by prefix.
			/// </summary>
			public static string esri_editing_ValidateParcelExtent
			{
				get
				{
					return "esri_editing_ValidateParcelExtent";
				}
			}
			/// <summary>
			/// After the prefix this literal starts with a lower-case letter, "parcelBuildButton".
			/// An ordinal, case-sensitive lookup must keep that casing;
			/// "esri_editing_ParcelBuildButton" would not match.
			/// </summary>
			public static string esri_editing_parcelBuildButton
			{
				get
				{
					return "esri_editing_parcelBuildButton";
				}
			}
			/// <summary>
			/// This value and esri_editing_DuplicateVerticalContextMenuItem share
			/// "esri_editing_DuplicateVertical" and then differ, so both match a prefix test on
			/// that shared start.
			/// </summary>
			public static string esri_editing_DuplicateVerticalCommand
			{
				get
				{
					return "esri_editing_DuplicateVerticalCommand";
				}
			}
			public static string esri_editing_DuplicateVerticalContextMenuItem
			{
				get
				{
					return "esri_editing_DuplicateVerticalContextMenuItem";
				}
			}
			/// <summary>
			/// This value and the constructor entries that follow all end in "Constructor"; an
			/// EndsWith("Constructor") test picks out this group, from LineConstructor through
			/// TraceConstructor.
			/// </summary>
			public static string esri_editing_LineConstructor
			{
				get
				{
					return "esri_editing_LineConstructor";
				}
			}
			public static string esri_editing_RightAngleLineConstructor
			{
				get
				{
					return "esri_editing_RightAngleLineConstructor";
				}
			}
			/// <summary>
			/// "esri_editing_ArcConstructor" is not a prefix of
			/// "esri_editing_EndPointArcConstructor" or "esri_editing_TangentArcConstructor",
			/// because those carry their extra word before "Arc".
			/// </summary>
			public static string esri_editing_ArcConstructor
			{
				get
				{
					return "esri_editing_ArcConstructor";
				}
			}
			public static string esri_editing_EndPointArcConstructor
			{
				get
				{
					return "esri_editing_EndPointArcConstructor";
				}
			}
			public static string esri_editing_TangentArcConstructor
			{
				get
				{
					return "esri_editing_TangentArcConstructor";
				}
			}
			public static string esri_editing_BezierConstructor
			{
				get
				{
					return "esri_editing_BezierConstructor";
				}
			}
			public static string esri_editing_TraceConstructor
			{
				get
				{
					return "esri_editing_TraceConstructor";
				}
			}
			/// <summary>
			/// The literal is as long as its property name, since the two are spelled the same; no
			/// truncation or shortening takes place.
			/// </summary>
			public static string esri_editing_ConstructPointsAlongLineCommand
			{
				get
				{
					return "esri_editing_ConstructPointsAlongLineCommand";
				}
			}
			/// <summary>
			/// This value and the two that follow concern find-text commands but share no common
			/// start after the prefix, so no single prefix test groups them.
			/// </summary>
			public static string esri_editing_SelectAllText
			{
				get
				{
					return "esri_editing_SelectAllText";
				}
			}
			public static string esri_editing_FindTextContextMenuItem
			{
				get
				{
					return "esri_editing_FindTextContextMenuItem";
				}
			}
			public static string esri_editing_CycleThroughFindText
			{
				get
				{
					return "esri_editing_CycleThroughFindText";
				}
			}
			/// <summary>
			/// "esri_editing_FinishSketch" is a prefix of the next value,
			/// "esri_editing_FinishSketchPart". StartsWith on this string matches both, while ==
			/// separates them.
			/// </summary>
			public static string esri_editing_FinishSketch
			{
				get
				{
					return "esri_editing_FinishSketch";
				}
			}
			/// <summary>
			/// This is the longer of the two FinishSketch strings; only an exact comparison
			/// distinguishes it from the shorter one.
			/// </summary>
			public static string esri_editing_FinishSketchPart
			{
				get
				{
					return "esri_editing_FinishSketchPart";
				}
			}
			public static string esri_editing_ClearSketch
			{
				get
				{
					return "esri_editing_ClearSketch";
				}
			}
			/// <summary>
			/// AngleCommand and ScaleFactorCommand both end in "Command", the same ending as
			/// SplitCommand and others above. A suffix test on "Command" therefore spans entries
			/// from several places in this class.
			/// </summary>
			public static string esri_editing_AngleCommand
			{
				get
				{
					return "esri_editing_AngleCommand";
				}
			}
			public static string esri_editing_ScaleFactorCommand
			{
				get
				{
					return "esri_editing_ScaleFactorCommand";
				}
			}
			/// <summary>
			/// The four Tracing entries share the start "esri_editing_Tracing", so a prefix test on
			/// that text returns this one and the three below it.
			/// </summary>
			public static string esri_editing_TracingOptions
			{
				get
				{
					return "esri_editing_TracingOptions";
				}
			}
			public static string esri_editing_TracingToggleSide
			{
				get
				{
					return "esri_editing_TracingToggleSide";
				}
			}
			public static string esri_editing_TracingStartTraceSelected
			{
				get
				{
					return "esri_editing_TracingStartTraceSelected";
				}
			}
			public static string esri_editing_TracingStopTraceSelected
			{
				get
				{
					return "esri_editing_TracingStopTraceSelected";
				}
			}
			/// <summary>
			/// From here through MoveToContextMenuItem, every literal ends in "ContextMenuItem";
			/// the same ending also appears elsewhere, for example in
			/// DuplicateVerticalContextMenuItem.
			/// </summary>
			public static string esri_editing_DirectionContextMenuItem
			{
				get
				{
					return "esri_editing_DirectionContextMenuItem";
				}
			}
			public static string esri_editing_DeflectionContextMenuItem
			{
				get
				{
					return "esri_editing_DeflectionContextMenuItem";
				}
			}
			public static string esri_editing_DistanceContextMenuItem
			{
				get
				{
					return "esri_editing_DistanceContextMenuItem";
				}
			}
			/// <summary>
			/// "esri_editing_DirectionContextMenuItem" is not a prefix of this value, because
			/// "Distance" comes between "Direction" and "ContextMenuItem".
			/// </summary>
			public static string esri_editing_DirectionDistanceContextMenuItem
			{
				get
				{
					return "esri_editing_DirectionDistanceContextMenuItem";
				}
			}
			public static string esri_editing_RadiusContextMenuItem
			{
				get
				{
					return "esri_editing_RadiusContextMenuItem";
				}
			}
			/// <summary>
			/// Width and EllipseWidth are separate strings. "esri_editing_WidthContextMenuItem"
			/// does not start the ellipse form, since "Ellipse" comes first after the prefix.
			/// </summary>
			public static string esri_editing_WidthContextMenuItem
			{
				get
				{
					return "esri_editing_WidthContextMenuItem";
				}
			}
			public static string esri_editing_HeightContextMenuItem
			{
				get
				{
					return "esri_editing_HeightContextMenuItem";
				}
			}
			public static string esri_editing_EllipseWidthContextMenuItem
			{
				get
				{
					return "esri_editing_EllipseWidthContextMenuItem";
				}
			}
			public static string esri_editing_EllipseHeightContextMenuItem
			{
				get
				{
					return "esri_editing_EllipseHeightContextMenuItem";
				}
			}
			public static string esri_editing_ParallelContextMenuItem
			{
				get
				{
					return "esri_editing_ParallelContextMenuItem";
				}
			}
			public static string esri_editing_PerpendicularContextMenuItem
			{
				get
				{
					return "esri_editing_PerpendicularContextMenuItem";
				}
			}
			/// <summary>
			/// This value has "SegmentDeflection" after the prefix, so it never equals
			/// esri_editing_DeflectionContextMenuItem, even though both end in
			/// "DeflectionContextMenuItem".
			/// </summary>
			public static string esri_editing_SegmentDeflectionContextMenuItem
			{
				get
				{
					return "esri_editing_SegmentDeflectionContextMenuItem";
				}
			}
			public static string esri_editing_VerticalContextMenuItem
			{
				get
				{
					return "esri_editing_VerticalContextMenuItem";
				}
			}
			/// <summary>
			/// The letters XYZ are part of the literal; lookups must match them in upper case.
			/// </summary>
			public static string esri_editing_AbsoluteXYZContextMenuItem
			{
				get
				{
					return "esri_editing_AbsoluteXYZContextMenuItem";
				}
			}
			public static string esri_editing_DeltaXYZContextMenuItem
			{
				get
				{
					return "esri_editing_DeltaXYZContextMenuItem";
				}
			}
			public static string esri_editing_TrimToLengthContextMenuItem
			{
				get
				{
					return "esri_editing_TrimToLengthContextMenuItem";
				}
			}
			public static string esri_editing_ReverseDirectionContextMenuItem
			{
				get
				{
					return "esri_editing_ReverseDirectionContextMenuItem";
				}
			}
			/// <summary>
			/// Insert and Delete vertex items differ only in their first word after the prefix; an
			/// ordinal comparison tells them apart at the first character, "I" against "D".
			/// </summary>
			public static string esri_editing_InsertVertexContextMenuItem
			{
				get
				{
					return "esri_editing_InsertVertexContextMenuItem";
				}
			}
			public static string esri_editing_DeleteVertexContextMenuItem
			{
				get
				{
					return "esri_editing_DeleteVertexContextMenuItem";
				}
			}
			public static string esri_editing_MoveContextMenuItem
			{
				get
				{
					return "esri_editing_MoveContextMenuItem";
				}
			}
			public static string esri_editing_MoveToContextMenuItem
			{
				get
				{
					return "esri_editing_MoveToContextMenuItem";
				}
			}
			public static string esri_editing_SquareAndFinishCommand
			{
				get
				{
					return "esri_editing_SquareAndFinishCommand";
				}
			}
			/// <summary>
			/// The three EditVertices entries share "esri_editing_EditVertices" and end in Normal,
			/// Add or Delete.
			/// </summary>
			public static string esri_editing_EditVerticesNormal
			{
				get
				{
					return "esri_editing_EditVerticesNormal";
				}
			}
			public static string esri_editing_EditVerticesAdd
			{
				get
				{
					return "esri_editing_EditVerticesAdd";
				}
			}
			public static string esri_editing_EditVerticesDelete
			{
				get
				{
					return "esri_editing_EditVerticesDelete";
				}
			}
			/// <summary>
			/// The template entries start with a lower-case "template" after the prefix. A
			/// case-sensitive prefix test on "esri_editing_template" matches this group and the
			/// templateNew entries further down.
			/// </summary>
			public static string esri_editing_templateRevertOverrides
			{
				get
				{
					return "esri_editing_templateRevertOverrides";
				}
			}
			public static string esri_editing_templateSaveAs
			{
				get
				{
					return "esri_editing_templateSaveAs";
				}
			}
			public static string esri_editing_templateProperties
			{
				get
				{
					return "esri_editing_templateProperties";
				}
			}
			public static string esri_editing_templateDelete
			{
				get
				{
					return "esri_editing_templateDelete";
				}
			}
			public static string esri_editing_templateDuplicate
			{
				get
				{
					return "esri_editing_templateDuplicate";
				}
			}
			/// <summary>
			/// The annotation entries share "esri_editing_annotation" and, from here to
			/// MakeCurvedButton, all end in "Button".
			/// </summary>
			public static string esri_editing_annotationAddLeaderButton
			{
				get
				{
					return "esri_editing_annotationAddLeaderButton";
				}
			}
			public static string esri_editing_annotationDeleteLeaderButton
			{
				get
				{
					return "esri_editing_annotationDeleteLeaderButton";
				}
			}
			/// <summary>
			/// ConvertToMultiPartButton and ConvertToSinglePartButton share
			/// "esri_editing_annotationConvertTo" and diverge at "Multi" versus "Single".
			/// </summary>
			public static string esri_editing_annotationConvertToMultiPartButton
			{
				get
				{
					return "esri_editing_annotationConvertToMultiPartButton";
				}
			}
			public static string esri_editing_annotationConvertToSinglePartButton
			{
				get
				{
					return "esri_editing_annotationConvertToSinglePartButton";
				}
			}
			public static string esri_editing_annotationStackButton
			{
				get
				{
					return "esri_editing_annotationStackButton";
				}
			}
			public static string esri_editing_annotationUnstackButton
			{
				get
				{
					return "esri_editing_annotationUnstackButton";
				}
			}
			public static string esri_editing_annotationFlipAnnotationButton
			{
				get
				{
					return "esri_editing_annotationFlipAnnotationButton";
				}
			}
			public static string esri_editing_annotationMakeHorizontalButton
			{
				get
				{
					return "esri_editing_annotationMakeHorizontalButton";
				}
			}
			public static string esri_editing_annotationMakeStraightButton
			{
				get
				{
					return "esri_editing_annotationMakeStraightButton";
				}
			}
			public static string esri_editing_annotationMakeCurvedButton
			{
				get
				{
					return "esri_editing_annotationMakeCurvedButton";
				}
			}
			/// <summary>
			/// "esri_editing_templateNew" is a prefix of the next four values: FromFeature,
			/// ForLayer, Group and Preset. StartsWith("esri_editing_templateNew") therefore matches
			/// five strings, while == matches this one alone.
			/// </summary>
			public static string esri_editing_templateNew
			{
				get
				{
					return "esri_editing_templateNew";
				}
			}
			public static string esri_editing_templateNewFromFeature
			{
				get
				{
					return "esri_editing_templateNewFromFeature";
				}
			}
			public static string esri_editing_templateNewForLayer
			{
				get
				{
					return "esri_editing_templateNewForLayer";
				}
			}
			public static string esri_editing_templateNewGroup
			{
				get
				{
					return "esri_editing_templateNewGroup";
				}
			}
			public static string esri_editing_templateNewPreset
			{
				get
				{
					return "esri_editing_templateNewPreset";
				}
			}
			/// <summary>
			/// The favorite and gallery add and remove entries use a lower-case "add" or "remove"
			/// after the prefix, and each ends in "Command".
			/// </summary>
			public static string esri_editing_addFavoriteCommand
			{
				get
				{
					return "esri_editing_addFavoriteCommand";
				}
			}
			public static string esri_editing_addGalleryCommand
			{
				get
				{
					return "esri_editing_addGalleryCommand";
				}
			}
			public static string esri_editing_removeFavoriteCommand
			{
				get
				{
					return "esri_editing_removeFavoriteCommand";
				}
			}
			public static string esri_editing_removeGalleryCommand
			{
				get
				{
					return "esri_editing_removeGalleryCommand";
				}
			}
			/// <summary>
			/// The text after the prefix begins with "MpModelSelector" exactly as written here; no
			/// expansion or other spelling is returned.
			/// </summary>
			public static string esri_editing_MpModelSelectorProperties
			{
				get
				{
					return "esri_editing_MpModelSelectorProperties";
				}
			}
			public static string esri_editing_DeleteAllTemplates
			{
				get
				{
					return "esri_editing_DeleteAllTemplates";
				}
			}
			public static string esri_editing_CreateAllTemplates
			{
				get
				{
					return "esri_editing_CreateAllTemplates";
				}
			}
			public static string esri_editing_openMapSurfacesPropertiesButton
			{
				get
				{
					return "esri_editing_openMapSurfacesPropertiesButton";
				}
			}
			/// <summary>
			/// largeView, smallView and listView all end in "View" with a lower-case first word, so
			/// a case-sensitive lookup must keep that casing.
			/// </summary>
			public static string esri_editing_largeView
			{
				get
				{
					return "esri_editing_largeView";
				}
			}
			public static string esri_editing_smallView
			{
				get
				{
					return "esri_editing_smallView";
				}
			}
			public static string esri_editing_listView
			{
				get
				{
					return "esri_editing_listView";
				}
			}
			public static string esri_editing_groupByFunction
			{
				get
				{
					return "esri_editing_groupByFunction";
				}
			}
			/// <summary>
			/// The Attributes entries share the start "esri_editing_Attributes_". A prefix test on
			/// it returns this value and every entry through AddToMapContextMenuItem, with 20
			/// matches in this class.
			/// </summary>
			public static string esri_editing_Attributes_FlashSelectionContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_FlashSelectionContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_ZoomToSelectionContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_ZoomToSelectionContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_PanToSelectionContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_PanToSelectionContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_CopyAttributesContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_CopyAttributesContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_PasteAttributesContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_PasteAttributesContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_UnselectContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_UnselectContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_DeleteSelectionContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_DeleteSelectionContextMenuItem";
				}
			}
			/// <summary>
			/// "esri_editing_Attributes_OpenTableContextMenuItem" is not a prefix of the
			/// OpenTableWithSelection value, because "WithSelection" comes before
			/// "ContextMenuItem".
			/// </summary>
			public static string esri_editing_Attributes_OpenTableContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_OpenTableContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_OpenTableWithSelectionContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_OpenTableWithSelectionContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_NewTemplateFromFeatureContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_NewTemplateFromFeatureContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_LayerPropertiesContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_LayerPropertiesContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_StandaloneTablePropertiesContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_StandaloneTablePropertiesContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_ClearSelectionContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_ClearSelectionContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_SelectContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_SelectContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_OnlySelectThisContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_OnlySelectThisContextMenuItem";
				}
			}
			/// <summary>
			/// RemoveFromRelationship and RemoveAllFromRelationship differ at the character after
			/// "Remove", so neither literal is a prefix of the other.
			/// </summary>
			public static string esri_editing_Attributes_RemoveFromRelationshipContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_RemoveFromRelationshipContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_AddSelectedToRelationshipContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_AddSelectedToRelationshipContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_AddNewToRelationshipContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_AddNewToRelationshipContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_RemoveAllFromRelationshipContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_RemoveAllFromRelationshipContextMenuItem";
				}
			}
			public static string esri_editing_Attributes_AddToMapContextMenuItem
			{
				get
				{
					return "esri_editing_Attributes_AddToMapContextMenuItem";
				}
			}
			/// <summary>
			/// The three changesegment entries share "esri_editing_changesegment_To" in lower case
			/// and differ only in the segment word that follows.
			/// </summary>
			public static string esri_editing_changesegment_ToLineCommand
			{
				get
				{
					return "esri_editing_changesegment_ToLineCommand";
				}
			}
			public static string esri_editing_changesegment_ToCircularArcCommand
			{
				get
				{
					return "esri_editing_changesegment_ToCircularArcCommand";
				}
			}
			public static string esri_editing_changesegment_ToBezierCurveCommand
			{
				get
				{
					return "esri_editing_changesegment_ToBezierCurveCommand";
				}
			}
			public static string esri_editing_openEditingOptionsButton
			{
				get
				{
					return "esri_editing_openEditingOptionsButton";
				}
			}
			/// <summary>
			/// This literal starts with lower-case "addToFeatureClass" after the prefix, unlike the
			/// neighboring openEditingOptionsButton only in content, not casing style.
			/// </summary>
			public static string esri_editing_addToFeatureClass
			{
				get
				{
					return "esri_editing_addToFeatureClass";
				}
			}
			/// <summary>
			/// This literal begins with "esri_mapping_", not "esri_editing_". A filter that keeps
			/// only "esri_editing_" values leaves this one out even though it lives in this class.
			/// Its prefix is also 13 characters, so Substring(13) still yields
			/// "OpenRematchTableContextMenuItem".
			/// </summary>
			public static string esri_mapping_OpenRematchTableContextMenuItem
			{
				get
				{
					return "esri_mapping_OpenRematchTableContextMenuItem";
				}
			}
			/// <summary>
			/// The entries from here use two spellings for table items: "esri_editing_table_" with
			/// an underscore, as here, and "esri_editing_table" with no underscore, as in
			/// tableSortAscButton. A prefix test on "esri_editing_table_" therefore misses the
			/// second kind.
			/// </summary>
			public static string esri_editing_table_openTablePaneButton
			{
				get
				{
					return "esri_editing_table_openTablePaneButton";
				}
			}
			public static string esri_editing_table_openSelectedTablePaneButton
			{
				get
				{
					return "esri_editing_table_openSelectedTablePaneButton";
				}
			}
			/// <summary>
			/// "esri_editing_table_openSelectedTablePaneButton" is not a prefix of this value,
			/// because "Menu" comes before "Button".
			/// </summary>
			public static string esri_editing_table_openSelectedTablePaneMenuButton
			{
				get
				{
					return "esri_editing_table_openSelectedTablePaneMenuButton";
				}
			}
			public static string esri_editing_table_openStandaloneTablePaneButton
			{
				get
				{
					return "esri_editing_table_openStandaloneTablePaneButton";
				}
			}
			public static string esri_editing_table_fieldsShowAllButton
			{
				get
				{
					return "esri_editing_table_fieldsShowAllButton";
				}
			}
			public static string esri_editing_table_fieldsShowAliasButton
			{
				get
				{
					return "esri_editing_table_fieldsShowAliasButton";
				}
			}
			public static string esri_editing_table_fieldsViewButton
			{
				get
				{
					return "esri_editing_table_fieldsViewButton";
				}
			}
			public static string esri_editing_table_tableAddFieldButton
			{
				get
				{
					return "esri_editing_table_tableAddFieldButton";
				}
			}
			/// <summary>
			/// Custom sort appears twice under different spellings: this
			/// "table_tableCustomSortButton" and the later "tableSortCustomButton". They are
			/// unequal strings and match separately.
			/// </summary>
			public static string esri_editing_table_tableCustomSortButton
			{
				get
				{
					return "esri_editing_table_tableCustomSortButton";
				}
			}
			public static string esri_editing_table_tableClearSortButton
			{
				get
				{
					return "esri_editing_table_tableClearSortButton";
				}
			}
			public static string esri_editing_table_tableCopySelectedRowsButton
			{
				get
				{
					return "esri_editing_table_tableCopySelectedRowsButton";
				}
			}
			public static string esri_editing_table_refreshTableButton
			{
				get
				{
					return "esri_editing_table_refreshTableButton";
				}
			}
			public static string esri_editing_table_loadAllButton
			{
				get
				{
					return "esri_editing_table_loadAllButton";
				}
			}
			/// <summary>
			/// This value has no underscore after "table", so StartsWith("esri_editing_table_") is
			/// false for it while StartsWith("esri_editing_table") is true.
			/// </summary>
			public static string esri_editing_tableSortAscButton
			{
				get
				{
					return "esri_editing_tableSortAscButton";
				}
			}
			public static string esri_editing_tableSortDescButton
			{
				get
				{
					return "esri_editing_tableSortDescButton";
				}
			}
			public static string esri_editing_tableSortCustomButton
			{
				get
				{
					return "esri_editing_tableSortCustomButton";
				}
			}
			public static string esri_editing_table_timeFilterButton
			{
				get
				{
					return "esri_editing_table_timeFilterButton";
				}
			}
			public static string esri_editing_table_rangeFilterButton
			{
				get
				{
					return "esri_editing_table_rangeFilterButton";
				}
			}
			public static string esri_editing_table_extentFilterButton
			{
				get
				{
					return "esri_editing_table_extentFilterButton";
				}
			}
			public static string esri_editing_tableStatisticsButton
			{
				get
				{
					return "esri_editing_tableStatisticsButton";
				}
			}
			public static string esri_editing_tableCalculateFieldButton
			{
				get
				{
					return "esri_editing_tableCalculateFieldButton";
				}
			}
			public static string esri_editing_tableSummarizeButton
			{
				get
				{
					return "esri_editing_tableSummarizeButton";
				}
			}
			public static string esri_editing_tableDeleteFieldButton
			{
				get
				{
					return "esri_editing_tableDeleteFieldButton";
				}
			}
			public static string esri_editing_tableHideFieldButton
			{
				get
				{
					return "esri_editing_tableHideFieldButton";
				}
			}
			/// <summary>
			/// Join and relate removal come in single and all forms.
			/// "esri_editing_tableRemoveJoinButton" does not start
			/// "esri_editing_tableRemoveAllJoinsButton", since "All" comes before "Joins".
			/// </summary>
			public static string esri_editing_tableAddJoinButton
			{
				get
				{
					return "esri_editing_tableAddJoinButton";
				}
			}
			public static string esri_editing_tableRemoveJoinButton
			{
				get
				{
					return "esri_editing_tableRemoveJoinButton";
				}
			}
			public static string esri_editing_tableRemoveAllJoinsButton
			{
				get
				{
					return "esri_editing_tableRemoveAllJoinsButton";
				}
			}
			public static string esri_editing_tableAddRelateButton
			{
				get
				{
					return "esri_editing_tableAddRelateButton";
				}
			}
			public static string esri_editing_tableRemoveRelateButton
			{
				get
				{
					return "esri_editing_tableRemoveRelateButton";
				}
			}
			public static string esri_editing_tableRemoveAllRelatesButton
			{
				get
				{
					return "esri_editing_tableRemoveAllRelatesButton";
				}
			}
			/// <summary>
			/// "esri_editing_tableZoomToButton" is not a prefix of this value: "Selected" comes
			/// before "Button", so the two strings diverge after "ZoomTo".
			/// </summary>
			public static string esri_editing_tableZoomToSelectedButton
			{
				get
				{
					return "esri_editing_tableZoomToSelectedButton";
				}
			}
			public static string esri_editing_tableZoomToButton
			{
				get
				{
					return "esri_editing_tableZoomToButton";
				}
			}
			public static string esri_editing_tablePanToSelectedButton
			{
				get
				{
					return "esri_editing_tablePanToSelectedButton";
				}
			}
			public static string esri_editing_tablePanToButton
			{
				get
				{
					return "esri_editing_tablePanToButton";
				}
			}
			public static string esri_editing_tableFlashButton
			{
				get
				{
					return "esri_editing_tableFlashButton";
				}
			}
			public static string esri_editing_tableOpenAttachmentsButton
			{
				get
				{
					return "esri_editing_tableOpenAttachmentsButton";
				}
			}
			public static string esri_editing_tableSelectAllButton
			{
				get
				{
					return "esri_editing_tableSelectAllButton";
				}
			}
			public static string esri_editing_tableSwitchSelButton
			{
				get
				{
					return "esri_editing_tableSwitchSelButton";
				}
			}
			public static string esri_editing_tableClearSelectionButton
			{
				get
				{
					return "esri_editing_tableClearSelectionButton";
				}
			}
			/// <summary>
			/// tableDeleteSelected and tableDeleteRow have no "Button" ending, unlike most table
			/// entries, so an EndsWith("Button") filter skips both.
			/// </summary>
			public static string esri_editing_tableDeleteSelected
			{
				get
				{
					return "esri_editing_tableDeleteSelected";
				}
			}
			public static string esri_editing_tableDeleteRow
			{
				get
				{
					return "esri_editing_tableDeleteRow";
				}
			}
			public static string esri_editing_tableSelectRowButton
			{
				get
				{
					return "esri_editing_tableSelectRowButton";
				}
			}
			public static string esri_editing_tableHighlightRowButton
			{
				get
				{
					return "esri_editing_tableHighlightRowButton";
				}
			}
			public static string esri_editing_tableReselectHighlightedButton
			{
				get
				{
					return "esri_editing_tableReselectHighlightedButton";
				}
			}
			public static string esri_editing_tablePopupButton
			{
				get
				{
					return "esri_editing_tablePopupButton";
				}
			}
			/// <summary>
			/// The rematch entries share "esri_editing_rematch" in lower case. A prefix test on
			/// that text gives this value and the eight below it, up to rematchAllAddresses.
			/// </summary>
			public static string esri_editing_rematchMapAllSuggestions
			{
				get
				{
					return "esri_editing_rematchMapAllSuggestions";
				}
			}
			public static string esri_editing_rematchDefaultSortOrder
			{
				get
				{
					return "esri_editing_rematchDefaultSortOrder";
				}
			}
			/// <summary>
			/// The digits in this literal and the next are ordinary characters of the string; the
			/// getter returns them as text, and nothing parses them as a number.
			/// </summary>
			public static string esri_editing_rematchQueryScoreAbove80
			{
				get
				{
					return "esri_editing_rematchQueryScoreAbove80";
				}
			}
			public static string esri_editing_rematchQueryScoreBelow80
			{
				get
				{
					return "esri_editing_rematchQueryScoreBelow80";
				}
			}
			/// <summary>
			/// "esri_editing_rematchQueryUnmatched" is a prefix of
			/// "esri_editing_rematchQueryUnmatchedTied", two entries below. StartsWith on this
			/// value matches both, while == matches only this one.
			/// </summary>
			public static string esri_editing_rematchQueryUnmatched
			{
				get
				{
					return "esri_editing_rematchQueryUnmatched";
				}
			}
			public static string esri_editing_rematchQueryMatchedTied
			{
				get
				{
					return "esri_editing_rematchQueryMatchedTied";
				}
			}
			public static string esri_editing_rematchQueryUnmatchedTied
			{
				get
				{
					return "esri_editing_rematchQueryUnmatchedTied";
				}
			}
			public static string esri_editing_rematchQueryCustom
			{
				get
				{
					return "esri_editing_rematchQueryCustom";
				}
			}
			public static string esri_editing_rematchAllAddresses
			{
				get
				{
					return "esri_editing_rematchAllAddresses";
				}
			}
			public static string esri_editing_tableExportFeaturesButton
			{
				get
				{
					return "esri_editing_tableExportFeaturesButton";
				}
			}
			public static string esri_editing_tableExportTableButton
			{
				get
				{
					return "esri_editing_tableExportTableButton";
				}
			}
			/// <summary>
			/// The lower-case "select" after "table" is part of the literal. An ordinal comparison
			/// against "esri_editing_tableSelectByAttributeButton" with an upper-case S would fail.
			/// </summary>
			public static string esri_editing_tableselectByAttributeButton
			{
				get
				{
					return "esri_editing_tableselectByAttributeButton";
				}
			}
			/// <summary>
			/// The five version entries start with "esri_editor_", not "esri_editing_". That prefix
			/// is 12 characters, so Substring(13) cuts one letter too many:
			/// "esri_editor_PostVersionButton".Substring(13) gives "ostVersionButton".
			/// </summary>
			public static string esri_editor_reconcileVersionButton
			{
				get
				{
					return "esri_editor_reconcileVersionButton";
				}
			}
			public static string esri_editor_PostVersionButton
			{
				get
				{
					return "esri_editor_PostVersionButton";
				}
			}
			public static string esri_editor_ConflictManagerButton
			{
				get
				{
					return "esri_editor_ConflictManagerButton";
				}
			}
			public static string esri_editor_VersionChangesButton
			{
				get
				{
					return "esri_editor_VersionChangesButton";
				}
			}
			public static string esri_editor_versionRefreshMapButton
			{
				get
				{
					return "esri_editor_versionRefreshMapButton";
				}
			}
			/// <summary>
			/// ShowTopologyErrorInspectorBtn and ShowParcelErrorInspectorBtn end in "Btn", not
			/// "Button", so an EndsWith("Button") filter misses them.
			/// </summary>
			public static string esri_editing_ShowTopologyErrorInspectorBtn
			{
				get
				{
					return "esri_editing_ShowTopologyErrorInspectorBtn";
				}
			}
			public static string esri_editing_ShowParcelErrorInspectorBtn
			{
				get
				{
					return "esri_editing_ShowParcelErrorInspectorBtn";
				}
			}
			public static string esri_editing_ShowErrorInspector
			{
				get
				{
					return "esri_editing_ShowErrorInspector";
				}
			}
			/// <summary>
			/// "esri_editing_ValidateTopology" is a prefix of the next value,
			/// "esri_editing_ValidateTopologyExtent", so StartsWith on this string matches both.
			/// </summary>
			public static string esri_editing_ValidateTopology
			{
				get
				{
					return "esri_editing_ValidateTopology";
				}
			}
			public static string esri_editing_ValidateTopologyExtent
			{
				get
				{
					return "esri_editing_ValidateTopologyExtent";
				}
			}
			/// <summary>
			/// The errorInspector entries share "esri_editing_errorInspector" with a lower-case
			/// "e". A prefix test on it returns this value and the rest of the group through
			/// TopologyShowRuleButton.
			/// </summary>
			public static string esri_editing_errorInspectorFlashButton
			{
				get
				{
					return "esri_editing_errorInspectorFlashButton";
				}
			}
			public static string esri_editing_errorInspectorZoomToButton
			{
				get
				{
					return "esri_editing_errorInspectorZoomToButton";
				}
			}
			public static string esri_editing_errorInspectorPanToButton
			{
				get
				{
					return "esri_editing_errorInspectorPanToButton";
				}
			}
			public static string esri_editing_errorInspectorPopupButton
			{
				get
				{
					return "esri_editing_errorInspectorPopupButton";
				}
			}
			public static string esri_editing_errorInspectorSelectRowButton
			{
				get
				{
					return "esri_editing_errorInspectorSelectRowButton";
				}
			}
			public static string esri_editing_errorInspectorSelectAllButton
			{
				get
				{
					return "esri_editing_errorInspectorSelectAllButton";
				}
			}
			public static string esri_editing_errorInspectorSwitchSelButton
			{
				get
				{
					return "esri_editing_errorInspectorSwitchSelButton";
				}
			}
			public static string esri_editing_errorInspectorClearSelectionButton
			{
				get
				{
					return "esri_editing_errorInspectorClearSelectionButton";
				}
			}
			public static string esri_editing_errorInspectorZoomToSelectedButton
			{
				get
				{
					return "esri_editing_errorInspectorZoomToSelectedButton";
				}
			}
			/// <summary>
			/// MarkAsExceptions and MarkAsErrors are plural here, while the topology fix items
			/// further down use the singular MarkAsException and MarkAsError; the four strings are
			/// all distinct.
			/// </summary>
			public static string esri_editing_errorInspectorMarkAsExceptions
			{
				get
				{
					return "esri_editing_errorInspectorMarkAsExceptions";
				}
			}
			public static string esri_editing_errorInspectorMarkAsErrors
			{
				get
				{
					return "esri_editing_errorInspectorMarkAsErrors";
				}
			}
			public static string esri_editing_errorInspectorValidateExtent
			{
				get
				{
					return "esri_editing_errorInspectorValidateExtent";
				}
			}
			public static string esri_editing_errorInspectorSelectErrorFeatures
			{
				get
				{
					return "esri_editing_errorInspectorSelectErrorFeatures";
				}
			}
			public static string esri_editing_errorInspectorMapExtentFilter
			{
				get
				{
					return "esri_editing_errorInspectorMapExtentFilter";
				}
			}
			public static string esri_editing_errorInspectorToggleShapeLengthArea
			{
				get
				{
					return "esri_editing_errorInspectorToggleShapeLengthArea";
				}
			}
			public static string esri_editing_errorInspectorTopologyRuleFilter
			{
				get
				{
					return "esri_editing_errorInspectorTopologyRuleFilter";
				}
			}
			public static string esri_editing_errorInspectorTopologyShowRuleButton
			{
				get
				{
					return "esri_editing_errorInspectorTopologyShowRuleButton";
				}
			}
			/// <summary>
			/// The topology fix items share "esri_editing_topology_fix_" and end in
			/// "ContextMenuItem". The later "esri_editing_topology_fixTool_ShowRuleButton" does not
			/// start with that prefix, because "Tool" comes before the underscore.
			/// </summary>
			public static string esri_editing_topology_fix_RemoveOverlapContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_RemoveOverlapContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_RemoveSegmentContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_RemoveSegmentContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_CreateContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_CreateContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_MergeContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_MergeContextMenuItem";
				}
			}
			/// <summary>
			/// "esri_editing_topology_fix_MergeContextMenuItem" is not a prefix of this value,
			/// because "ToLargest" comes between "Merge" and "ContextMenuItem".
			/// </summary>
			public static string esri_editing_topology_fix_MergeToLargestContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_MergeToLargestContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_DeleteContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_DeleteContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_SplitContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_SplitContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_ExtendContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_ExtendContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_TrimContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_TrimContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_SnapContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_SnapContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_SimplifyContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_SimplifyContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_ExplodeContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_ExplodeContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_NoFixContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_NoFixContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_MarkAsExceptionContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_MarkAsExceptionContextMenuItem";
				}
			}
			public static string esri_editing_topology_fix_MarkAsErrorContextMenuItem
			{
				get
				{
					return "esri_editing_topology_fix_MarkAsErrorContextMenuItem";
				}
			}
			/// <summary>
			/// This value shares "esri_editing_topology_fix" with the fix items above but continues
			/// with "Tool_" rather than "_", so it is matched by
			/// StartsWith("esri_editing_topology_fix") and not by
			/// StartsWith("esri_editing_topology_fix_").
			/// </summary>
			public static string esri_editing_topology_fixTool_ShowRuleButton
			{
				get
				{
					return "esri_editing_topology_fixTool_ShowRuleButton";
				}
			}
			/// <summary>
			/// GridSetOriginCommand is not a prefix of GridSetOriginAndRotationCommand, because
			/// "AndRotation" comes before "Command". The three Grid set entries are therefore three
			/// distinct, non-nested strings.
			/// </summary>
			public static string esri_editing_GridSetOriginCommand
			{
				get
				{
					return "esri_editing_GridSetOriginCommand";
				}
			}
			public static string esri_editing_GridSetRotationCommand
			{
				get
				{
					return "esri_editing_GridSetRotationCommand";
				}
			}
			public static string esri_editing_GridSetOriginAndRotationCommand
			{
				get
				{
					return "esri_editing_GridSetOriginAndRotationCommand";
				}
			}
			/// <summary>
			/// GridCommit and GridCancel share "esri_editing_Grid" and differ from the second
			/// letter of the last word, "o" against "a".
			/// </summary>
			public static string esri_editing_GridCommit
			{
				get
				{
					return "esri_editing_GridCommit";
				}
			}
			public static string esri_editing_GridCancel
			{
				get
				{
					return "esri_editing_GridCancel";
				}
			}
			/// <summary>
			/// The two parcel record entries share "esri_editing_ShowParcelRecord" and end in
			/// "Search" or "New". Neither is a prefix of the other, or of the
			/// ShowParcelErrorInspectorBtn value above.
			/// </summary>
			public static string esri_editing_ShowParcelRecordSearch
			{
				get
				{
					return "esri_editing_ShowParcelRecordSearch";
				}
			}
			/// <summary>
			/// This is the last property in this part of the class; a new entry follows the same
			/// shape, a get-only static property whose literal matches its name character for
			/// character.
			/// </summary>
			public static string esri_editing_ShowParcelRecordNew
			{
				get
				{
					return "esri_editing_ShowParcelRecordNew";
				}
			}
		}
	}
}
