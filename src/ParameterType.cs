/*
 * Marks a parameter as fixed or frequency-dependent; Fixed is the zero default.
 */
namespace ABCDmatrix
{
	public enum ParameterType
	{
		Fixed = 0,
		VariableFreq
	}
}
