/*
 * Chooses magnitude and phase or real and imaginary display for complex values.
 */
namespace ABCDmatrix
{
	public enum ComplexFormat
	{
		MagnitudePhase,
		RealImaginary
	}
}
