/*
 * Delegate that writes an untyped object through a JsonWriter and returns nothing.
 */
namespace LitJson
{
	internal delegate void ExporterFunc(object obj, JsonWriter writer);
}
