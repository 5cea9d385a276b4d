// Stand-in for the Unity engine's camera, physics and sound (not the engine itself): no rendering or
// audio, only the members that the game's scripts and the start call.
using System;

namespace UnityEngine
{
    // Looks along +z from its position, onto a 480 x 320 screen.
    public class Camera : Component
    {
        const float width = 480, height = 320, focal = 400;

        public static Camera main
        {
            get
            {
                // Returns the first camera on any active object, whereas Unity's Camera.main wants
                // a camera tagged MainCamera.
                Camera[] cameras = FindObjectsOfType<Camera>();
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 d = point - transform.position;
            // The camera's rotation is ignored and the screen size is fixed, unlike Unity, which
            // uses the camera's rotation, projection and real screen.
            return new Vector3(width / 2 + focal * d.x / d.z, height / 2 + focal * d.y / d.z, d.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 d = new Vector3((position.x - width / 2) / focal, (position.y - height / 2) / focal, 1);
            float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return new Ray(transform.position, d * (1 / length));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    // A box around its object's position.
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        // Hits the nearest box collider within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 c = box.transform.position;
                float near = 0, far = nearest;
                // The box is axis-aligned around the position, ignoring rotation and scale. A ray
                // starting inside a box hits it here, which Unity's Raycast does not do.
                if (Slab(ray.origin.x, ray.direction.x, c.x, box.size.x, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, c.y, box.size.y, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, c.z, box.size.z, ref near, ref far))
                {
                    nearest = near;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }

        // Narrows [near, far] to where the ray is within the box on one axis.
        static bool Slab(float origin, float direction, float center, float size, ref float near, ref float far)
        {
            float min = center - size / 2, max = center + size / 2;
            if (direction == 0)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            if (clip != null)
                Console.WriteLine("Sound: " + clip.name);
        }
    }

    public static class AudioListener
    {
        public static float volume;
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }
}
