using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The "more" row at an end of a long list: a click asks for the next part by name.
	/// </summary>
	public class ItemMore : MonoBehaviour
	{
	}
}
