/*
 * Unity component that only exposes a TextMeshPro label for showing a card count.
 */
using UnityEngine;
using TMPro;

namespace BravoNor.HeroSelect
{
	public class CardCountDisplay : MonoBehaviour
	{
		public TextMeshProUGUI Label;
	}
}
