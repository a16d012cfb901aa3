/*
 * Empty class; its parameterless constructor does nothing.
 */
namespace SuperMultiMode
{
	class TypedefClass1
	{
		public TypedefClass1()
		{
		}
	}
}
