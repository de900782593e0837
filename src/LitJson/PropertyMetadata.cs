/*
 * Holds a reflected member, a flag for whether it is a field, and its type.
 */
namespace LitJson
{
	internal struct PropertyMetadata
	{
		public System.Reflection.MemberInfo Info;

		public bool IsField;

		public System.Type Type;
	}
}
