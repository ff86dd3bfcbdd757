/*
 * Lists ten achievements with implicit values 0 to 9 in the order declared.
 */
namespace BravoNor.Common {
	public enum Achievement
	{
		OutOfTheShadows,
		SuperCoiffure,
		BackToTheGrave,
		MasterMulcher,
		VegetationDomination,
		FiendishFeat,
		MeVsYou,
		Winning,
		SoMuchDamage,
		BarrelingAlong
	}
}
