// Stand-in for Unity's built-in components: a value set is held and can be read back, and each
// describes its state in one line. No physics, rendering or sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// This stub has only three keys, while Unity's KeyCode has many.
    /// </summary>
    public enum KeyCode { C, O, Escape }

    public enum PlayMode { StopSameLayer, StopAll }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Animation : Behaviour
    {
        private string playing;

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            playing = animation;
            // This stub always returns true and records any name. Unity's Animation.Play returns
            // false when no such clip can be played.
            return true;
        }

        public override string ToString() => "played " + (playing ?? "nothing");
    }

    public class Animator : Behaviour
    {
        private readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public override string ToString() => string.Join(", ", bools.Select(b => b.Key + " " + b.Value));
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        private int oneShots;
        public void PlayOneShot(AudioClip clip) => oneShots++;
        public override string ToString() => $"pitch {pitch:0.###}, {oneShots} one-shots played";
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public override string ToString() => "center of mass " + centerOfMass;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public override string ToString() => enabled ? "enabled" : "disabled";
    }

    public class BoxCollider : Collider
    {
    }

    public class WheelCollider : Collider
    {
        public float steerAngle, motorTorque, brakeTorque;

        /// <summary>The wheel's place, turned by its steer angle.</summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = new Quaternion { eulerAngles = new Vector3(0, steerAngle, 0) };
        }

        public override string ToString() => $"steer {steerAngle:0.##}, motor {motorTorque:0.##}, brake {brakeTorque}";
    }
}
