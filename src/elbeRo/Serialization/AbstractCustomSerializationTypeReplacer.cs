namespace elbeRo.Serialization
{
	/// <summary>
	/// Lets the deserializer rewrite the assembly and type names of stored types.
	/// </summary>
	public abstract class AbstractCustomSerializationTypeReplacer
	{
		/// <returns>Whether the names were replaced.</returns>
		public abstract bool ReplaceType(ref string assemblyName, ref string typeName);
	}
}
