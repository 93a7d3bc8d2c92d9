/*
 * Records where a gunshot happened and, optionally, which entity fired it; both values are fixed
 * at construction.
 */
using UnityEngine;

namespace UltimateSurvival
{
    public class Gunshot
    {
        public Vector3 Position { get; private set; }

        public EntityEventHandler EntityThatShot { get; private set; }


        public Gunshot(Vector3 position, EntityEventHandler entityThatShot = null)
        {
            Position = position;
            EntityThatShot = entityThatShot;
        }
    }
}
