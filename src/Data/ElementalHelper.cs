// The game's element sprite helper: the element ball sprite is named after the element's
// initial, as the card frame sprites are ("card_R_1" -> "elemental_ball_R"); no element gives "elemental_ball_none".
public static class ElementalHelper
{
	public static string ElementalBallSpriteName(Elemental elemental)
	{
		if (elemental <= Elemental.All)
			return "elemental_ball_none";
		return string.Format("elemental_ball_{0}", elemental.ToString().ToUpper()[0]);
	}
}
