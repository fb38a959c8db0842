namespace Ixvetia.CustomTypes.GlobalisedStrings
{
	/// <summary>
	/// Fixed texts of the XML adapter: tag names, path separators, formats and exception texts.
	/// </summary>
	public static class GlobalisedString
	{
		public static class Common
		{
			/// <summary>
			/// Name of the document node above the root element; schema paths start with it.
			/// </summary>
			public const string DocumentParameterTagName = "#document";

			/// <summary>
			/// Name of the empty first child that MoveInParent skips when asked to.
			/// </summary>
			public const string EmptyLy = "empty_ly";
		}

		public static class Xml
		{
			public const string NodePathSeperator = "/";
			public const string NodeQuanitifierSeperator = "#";

			/// <summary>
			/// {0} quantifier separator, {1} position in parent, {2} path separator, {3} local name.
			/// </summary>
			public const string NodeGetCurrentElementPath = "{0}{1}{2}{3}";

			/// <summary>
			/// Cache key prefix of schema element paths.
			/// </summary>
			public const string NodeGetSchemaElementPath = "SchemaElementPath:";

			/// <summary>
			/// {0} path of the parent, {1} path segment of the element.
			/// </summary>
			public const string NodeGetSchemaElementPathFormat = "{0}{1}";

			public const string NodeGetBoolAttributeTrueString = "true";
			public const string NodeGetBoolAttributeFalseString = "false";
			public const string NodeSingleTabSpace = "\t";

			public const string NodeMustByFromTypeXmlNode = "The node must be of type XmlNode.";
			public const string NodeMustByFromTypeXmlDocument = "The node must be of type XmlDocument.";

			public const string NodeExceptionOnEvaluateXPath = "Error evaluating the XPath query '";
			public const string NodeExceptionOnEvaluateXPathSingleElement = "Error evaluating the XPath query for a single element '";
			public const string NodeExceptionOnEvaluateXPathWhile = "' on element '";
			public const string NodeExceptionOnEvaluateXPathClosingBracket = "': ";

			/// <summary>
			/// {0} type, {1} element name.
			/// </summary>
			public const string NodeMoveMoveInParentParentIsNullExceptionFormat = "{0} '{1}' cannot be moved: it has no parent.";
			public const string NodeMoveMoveInParentElementNotFoundExceptionFormat = "{0} '{1}' cannot be moved: it is not found in its parent.";
			public const string NodeMoveMoveInParentHistory = "Move element";
		}

		public static class Exceptions
		{
			public const string ExceptionPopedNoItemWasThisOne = "History groupings must be disposed in the reverse order of their creation.";
		}
	}
}
