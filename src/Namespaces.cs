// Namespaces that game files import with `using` but that hold nothing the code uses.

namespace Game
{
}

namespace Ins
{
}

namespace MyTools
{
}

namespace MelonFarm
{
}

namespace Am.State
{
}
