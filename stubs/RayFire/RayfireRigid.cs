// Replacement for the RayFire package: RayfireRigid, a breakable object. Damage adds up while
// damage is enabled and demolishes the object at its maximum; demolition removes the object
// (RayFire would leave fragments: none are made here).
using System;
using UnityEngine;

namespace RayFire
{
    public enum SimType { Dynamic }

    public enum DemolitionType { None, Runtime }

    public enum ObjectType { Mesh }

    [Serializable]
    public class RFDamage
    {
        public bool enable;
        public float maxDamage = 100f;
        public float currentDamage;
    }

    public class RayfireRigid : MonoBehaviour
    {
        public SimType simulationType = SimType.Dynamic;
        public DemolitionType demolitionType = DemolitionType.None;
        public ObjectType objectType = ObjectType.Mesh;
        public RFDamage damage = new RFDamage();
        public bool initialized;
        public Transform rootParent;

        public void Initialize() => initialized = true;

        // True when the damage brought the object down.
        public bool ApplyDamage(float damageValue, Vector3 damagePoint, float damageRadius = 0f)
        {
            if (!damage.enable) return false;
            damage.currentDamage += damageValue;
            if (damage.currentDamage < damage.maxDamage) return false;
            Demolish();
            return true;
        }

        public void Demolish() => Destroy(gameObject);
    }
}
