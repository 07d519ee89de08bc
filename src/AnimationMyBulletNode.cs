/*
 * Keeps a list of particles across frames, each evaluated by the vvvv host. Every evaluation first
 * updates each particle with the host's current time and drops those whose Update returns false.
 * When Bang is set, it then spawns one particle from the first slice of Input, VelocityField and
 * Max Lifetime, with a random texture ID. Finally it writes each particle's position, age and
 * texture ID to the outputs.
 */
#region usings
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;

using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VColor;
using VVVV.Utils.VMath;

using VVVV.Core.Logging;
using VVVV.Utils.Animation;
#endregion usings

namespace VVVV.Nodes
{
    [PluginInfo(Name = "MyBullet", Category = "Animation")]
    public class AnimationMyBulletNode : IPluginEvaluate
    {
        [Input("Input")]
        private ISpread<Vector3D> FInput;

        [Input("VelocityField")]
        private ISpread<Vector3D> FVelocityField;

        [Input("Bang", IsSingle = true)]
        private ISpread<bool> FBang;

        [Input("Max Lifetime", IsSingle = true)]
        private ISpread<double> FMaxLifeTime;

        [Input("Texture Count", IsSingle = true)]
        private ISpread<int> FTexCount;

        [Output("Output")]
        private ISpread<Vector3D> FOutput;

        [Output("Age")]
        private ISpread<double> FAge;

        [Output("TextureID")]
        private ISpread<double> FTextureIDsout;

        [Import]
        private ILogger FLogger;

        [Import]
        private IHDEHost FHDEHost;

        /// <summary>
        /// Parallel to FTextureIDs: index i in both lists belongs to the same particle, so every
        /// add and remove must touch both.
        /// </summary>
        private List<Particle> FParticles = new List<Particle>();
        private List<double> FTextureIDs = new List<double>();
        private Random FRandom = new Random();

        public void Evaluate(int SpreadMax)
        {
            // Walking backwards lets RemoveAt shift later items without skipping any index.
            for (int i = FParticles.Count - 1; i >= 0; i--)
            {
                if (!FParticles[i].Update(FHDEHost.GetCurrentTime()))
                {
                    FParticles.RemoveAt(i);
                    FTextureIDs.RemoveAt(i);
                }
            }

            if (FBang[0])
            {
                FParticles.Add(
                    new Particle( FHDEHost.GetCurrentTime(), FMaxLifeTime[0], FInput[0], FVelocityField[0])
                    );
                // The upper bound is exclusive, so a Texture Count of 4 gives IDs 0 to 3; a count
                // of 0 gives 0.
                FTextureIDs.Add(FRandom.Next(0,FTexCount[0]));
            }

            // A particle spawned this frame is output right away, before its first Update.
            FOutput.SliceCount = FParticles.Count;
            FAge.SliceCount = FParticles.Count;
            FTextureIDsout.SliceCount = FParticles.Count;
            for (int i = 0; i < FParticles.Count; i++)
            {
                FOutput[i] = FParticles[i].Position;
                FAge[i] = FParticles[i].Age;
                FTextureIDsout[i] = FTextureIDs[i];
            }
        }
    }
}
