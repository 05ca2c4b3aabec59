// Stand-in for the namespace of a third-party plug-in that HomeScreenController imports; nothing
// of it is used.
namespace UpdatedAPI.Examples
{
}
