// Stand-in for the parts of the vvvv host's libraries that the MyBullet node uses.
using System;
using System.Collections.Generic;

namespace VVVV.PluginInterfaces.V2
{
    public class PluginInfoAttribute : Attribute { public string Name, Category; }

    public class InputAttribute : Attribute
    {
        public bool IsSingle;
        /// <summary>
        /// The pin name is discarded in this stub, while vvvv's InputAttribute keeps it as its
        /// Name.
        /// </summary>
        public InputAttribute(string name) { }
    }

    public class OutputAttribute : Attribute { public OutputAttribute(string name) { } }

    public interface IPluginEvaluate { void Evaluate(int SpreadMax); }

    public interface IHDEHost { double GetCurrentTime(); }

    public interface ISpread<T> { T this[int index] { get; set; } int SliceCount { get; set; } }

    public class Spread<T> : ISpread<T>
    {
        private List<T> FSlices = new List<T>();

        public T this[int index] { get { return FSlices[index]; } set { FSlices[index] = value; } }

        public int SliceCount
        {
            get { return FSlices.Count; }
            set
            {
                while (FSlices.Count < value)
                    FSlices.Add(default(T));
                FSlices.RemoveRange(value, FSlices.Count - value);
            }
        }
    }
}

namespace VVVV.Core.Logging { public interface ILogger { } }

namespace VVVV.Utils.VColor { }

namespace VVVV.Utils.VMath
{
    public struct Vector3D
    {
        public double x, y, z;

        public Vector3D(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3D operator +(Vector3D a, Vector3D b) { return new Vector3D(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3D operator *(Vector3D a, double b) { return new Vector3D(a.x * b, a.y * b, a.z * b); }
    }
}

namespace VVVV.Utils.Animation
{
    using VVVV.Utils.VMath;

    public class Particle
    {
        public Vector3D Position;
        public double Age;
        private double FStartTime, FLastTime, FLifeTime;
        private Vector3D FVelocity;

        public Particle(double time, double lifeTime, Vector3D pos, Vector3D vel)
        {
            FStartTime = FLastTime = time;
            FLifeTime = lifeTime;
            Position = pos;
            FVelocity = vel;
        }

        // Moves and ages the particle to the given time; false once its lifetime has run out.
        public bool Update(double time)
        {
            Position = Position + FVelocity * (time - FLastTime);
            FLastTime = time;
            Age = Math.Min((time - FStartTime) / FLifeTime, 1);
            return Age < 1;
        }
    }
}
