/*
 * Serializable float triple mirroring Vector3 so positions and rotations can go to JSON; the two
 * static methods copy the components across in each direction.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    using System;
    using UnityEngine;

    [Serializable]
    public struct Vector3Dto
    {
        public float X;
        public float Y;
        public float Z;

        public static Vector3Dto ParseToVector3Dto(Vector3 vector)
        {
            return new Vector3Dto()
            {
                X = vector.x,
                Y = vector.y, 
                Z = vector.z
            };
        }

        public static Vector3 ParseToVector3(Vector3Dto vector)
        {
            return new Vector3(vector.X, vector.Y, vector.Z);
        }
    }
}
