// Stand-in for UnityScript's runtime: the scripts import its namespace and use nothing from it.
namespace UnityScript
{
}
