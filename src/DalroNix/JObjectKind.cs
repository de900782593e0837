/*
 * Six kinds of JSON value, with Object as the zero default.
 */
namespace DalroNix
{
	public enum JObjectKind
	{
		Object,
		Array,
		String,
		Number,
		Boolean,
		Null
	}
}
