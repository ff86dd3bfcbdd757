/*
 * Inspector-set language and country codes, read by the editor locale provider.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public class EditorSpecifiedLocale : MonoBehaviour
	{
		public string LanguageCode = "en";
		public string CountryCode = "us";
		
	}
}
