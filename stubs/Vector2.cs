// Stand-in for the maker's Sellerix.Types package, which no registry serves: the library only tests
// a property's type against typeof(Vector2<>), so the struct has no members.
namespace Sellerix.Types.Structs;

public struct Vector2<T>
{
}
