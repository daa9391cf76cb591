// Stand-in for the In-game Debug Console asset: its manager component (type only).
using UnityEngine;

namespace IngameDebugConsole
{
	public class DebugLogManager : MonoBehaviour
	{
	}
}
