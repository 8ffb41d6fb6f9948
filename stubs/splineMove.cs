// Stand-in for the bought waypoint asset's mover. It follows no path here: the scripts only stop it,
// switch it off and clear its path.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform pathContainer;

        public void Stop() { }
    }
}
