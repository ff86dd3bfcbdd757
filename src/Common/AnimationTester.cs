/*
 * An empty component with no fields or methods of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Common
{
	public class AnimationTester : MonoBehaviour 
	{
		
	}
}
