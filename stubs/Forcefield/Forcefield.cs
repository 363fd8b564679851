// Stand-in for the AlteDex shield-effect asset's Forcefield (outside code, not in this repo): draws no ripple, only keeps the hits it got.

using System.Collections.Generic;
using UnityEngine;

namespace AlteDex
{
    public class Forcefield : MonoBehaviour
    {
        public struct Hit
        {
            public Vector3 point;
            public float angle;
            public float strength;
        }

        public List<Hit> hits = new List<Hit>();

        public void OnHit(Vector3 point, float angle, float strength)
        {
            hits.Add(new Hit { point = point, angle = angle, strength = strength });
        }
    }
}
