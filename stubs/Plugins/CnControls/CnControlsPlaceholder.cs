/*
 * Stand-in of the CnControls plug-in (touch controls). The game only imports its namespace and uses
 * none of it; C# needs one type for the namespace to exist, and this is it.
 */
namespace CnControls
{
	internal class CnControlsPlaceholder
	{
	}
}
