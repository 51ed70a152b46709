/// <summary>
/// Enumerates seven named options, numbered zero to six in declaration order.
/// </summary>
public enum DostepnaBron
{
	CZ_600,
	CZ_600_LUX,
	M300,
	double_barrel,
	Mossberg_590A1,
	Colt_SAA_HP,
	Colt_1911
}
