// Stand-in for the vehicle physics kit (EVP): the two members of it that the scripts set. There is
// no vehicle simulation here.
using UnityEngine;

namespace EVP
{
	public class VehicleStandardInput : MonoBehaviour
	{
		public bool steering;
		/// <summary>1 drives forward, -1 in reverse.</summary>
		public float _factor = 1;
	}

	/// <summary>Holds its Rigidbody kinematic while pause is true, and restores it when cleared.</summary>
	public class RigidbodyPause : MonoBehaviour
	{
		bool paused, wasKinematic;

		public bool pause {
			get { return paused; }
			set {
				Rigidbody body = GetComponent<Rigidbody> ();
				if (value && !paused) {
					wasKinematic = body.isKinematic;
					body.isKinematic = true;
				} else if (!value && paused) {
					body.isKinematic = wasKinematic;
				}
				paused = value;
			}
		}
	}
}
