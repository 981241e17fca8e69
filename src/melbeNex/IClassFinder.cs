/*
 * Resolves a class name string to its runtime Type, as used during parsing.
 */
using System;

namespace melbeNex
{
	internal interface IClassFinder
	{
		Type classByName(string className);
	}
}
