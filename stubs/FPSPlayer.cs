// Stand-in for the bought first-person asset's scripts that GamePlay and ZombieAI use: the player's
// hit points and damage, the walker's capsule and lean, the camera's player, a weapon's bullets and
// a map marker.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 200;

    public void ApplyDamage(float damage, Transform attacker, bool isMeleeAttack)
    {
        hitPoints -= damage;
    }
}

public class FPSRigidBodyWalker : MonoBehaviour
{
    public CapsuleCollider capsule;
    public float leanAmt;
}

public class CameraControl : MonoBehaviour
{
    public GameObject playerObj;
}

public class WeaponBehavior : MonoBehaviour
{
    public int bulletsLeft;
}

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
}
