// Stand-in for the SimpleJSON library: the scripts import its namespace and call nothing in it.
namespace SimpleJSON
{
}
