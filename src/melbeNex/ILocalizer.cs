/*
 * Turns a string into its localized form.
 */
namespace melbeNex
{
	internal interface ILocalizer
	{
		string localize(string str);
	}
}
