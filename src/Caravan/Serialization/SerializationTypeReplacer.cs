using elbeRo.Serialization;

namespace Caravan.Serialization
{
	/// <summary>
	/// Used to replace the old RuntimeDatabase with the elbeRo namespace.
	/// </summary>
	public class SerializationTypeReplacer : AbstractCustomSerializationTypeReplacer
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public SerializationTypeReplacer()
		{

		}

		/// <summary>
		/// Replaces the given type with out own implementation of RuntimeDatabase/AssetRef to
		/// the new deriving classes in the elbeRo namespace.
		/// </summary>
		/// <param name="assemblyName">Name of the assembly.</param>
		/// <param name="typeName">Name of the type.</param>
		/// <returns>Whether or not to replace the Type.</returns>
		public override bool ReplaceType(ref string assemblyName, ref string typeName)
		{
			// This branch is tested first, so a name that contains both markers is handled here
			// alone. Replace rewrites every occurrence in the name, including inside generic
			// arguments.
			if (typeName.Contains("Caravan.AssetRef")) {
				typeName = typeName.Replace("Caravan.AssetRef", "elbeRo.Database.AssetRef");
				return true;
			} else if(typeName.Contains("Caravan.RuntimeDatabase"))
            {
				typeName = typeName.Replace("Caravan.RuntimeDatabase", "elbeRo.Database.RuntimeDatabase");
				return true;
			}
			// assemblyName is never changed. Returning false leaves the type name as given.
			return false;
		}
	}
}
