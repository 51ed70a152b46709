/// <summary>
/// Enumerates three named options, numbered zero to two in declaration order.
/// </summary>
public enum DostepnyWabik
{
	chrzakacz,
	bek,
	pisk
}
