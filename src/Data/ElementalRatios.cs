// The game's per-element damage ratios (one factor per Elemental value, 1 = normal damage).
public class ElementalRatios
{
	public float[] ratios;

	public ElementalRatios()
	{
		ratios = new float[System.Enum.GetValues(typeof(Elemental)).Length];
		for (int i = 0; i < ratios.Length; i++)
			ratios[i] = 1f;
	}

	public float this[Elemental e]
	{
		get { return ratios[(int)e + 1]; }
		set { ratios[(int)e + 1] = value; }
	}

	public void SetAll(ElementalRatios other)
	{
		System.Array.Copy(other.ratios, ratios, ratios.Length);
	}
}
