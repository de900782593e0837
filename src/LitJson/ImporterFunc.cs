/*
 * Delegate that converts one untyped input object into another object.
 */
namespace LitJson
{
	internal delegate object ImporterFunc(object input);
}
