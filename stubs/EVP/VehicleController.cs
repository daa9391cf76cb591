// Stand-in for Edy's Vehicle Physics (EVP) VehicleController and the input / audio components src names in its namespace: types only.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
	}

	public class VehicleStandardInputCyvevia : MonoBehaviour
	{
	}

	public class VehicleStandardInputMep : MonoBehaviour
	{
	}

	public class VehicleAudioMep : MonoBehaviour
	{
	}
}
