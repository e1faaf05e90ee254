/*
 * Lists the cable choices; User is zero, so it is the default.
 */
namespace ABCDmatrix
{
	public enum CableType
	{
		User,
		RG58,
		RG8,
		RG6,
		RG213,
		LadderLine600,
		WindowLine450
	}
}
