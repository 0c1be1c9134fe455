// Namespaces that the files name in a using but that hold nothing they use.
namespace Caravan.Path
{
}

namespace Caravan.Rendering
{
}

namespace Caravan.Statistics
{
}
