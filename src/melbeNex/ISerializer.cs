/*
 * Parses an element in two steps: beginParse turns its name and attributes into ParserObjectInfo,
 * and endParse passes that info back with the element body.
 */
using System;

namespace melbeNex
{
	internal interface ISerializer
	{
		Type getItemClass(ParserObjectInfo info);

		ParserObjectInfo beginParse(string localName, System.Collections.Generic.IList<Attribute> attributes, IClassFinder classFinder);

		void endParse(string elemBody, ParserObjectInfo info);
	}
}
