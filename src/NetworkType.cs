/*
 * Lists the kinds of two-port network element; Empty is zero, the default.
 */
namespace ABCDmatrix
{
	public enum NetworkType
	{
		Empty = 0,
		ABCDparam,
		Sparam,
		Zparam,
		Yparam,
		ShuntYserRLC,
		ShuntYparRLC,
		SeriesZserRLC,
		SeriesZparRLC,
		SeriesTL,
		Transformer,
		ShuntStub,
		SeriesStub,
		PiNet,
		TeeNet
	}
}
