// Does the vvvv host's part for the MyBullet node: fills its pins and import, and evaluates it once a frame.
using System;
using System.Reflection;
using VVVV.Nodes;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VMath;

/// <summary>
/// Runs an AnimationMyBulletNode from standard input. Main uses reflection to place the host and
/// the pin spreads into the node's private fields, with the two command-line arguments as maximum
/// lifetime and texture count. For each input line it sets FTime, bang, position and velocity,
/// calls Evaluate and prints every output slice. GetCurrentTime returns FTime, so FTime is set
/// before each Evaluate.
/// </summary>
class Host : IHDEHost
{
    private static AnimationMyBulletNode FNode = new AnimationMyBulletNode();
    private double FTime;

    public double GetCurrentTime() { return FTime; }

    private static T Set<T>(string field, T value)
    {
        // Throws if the node has no private instance field of that name. Returning value lets the
        // caller keep the spread and fill it later.
        FNode.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(FNode, value);
        return value;
    }

    static void Main(string[] args)
    {
        var host = Set("FHDEHost", new Host());
        var input = Set("FInput", new Spread<Vector3D> { SliceCount = 1 });
        var velocity = Set("FVelocityField", new Spread<Vector3D> { SliceCount = 1 });
        var bang = Set("FBang", new Spread<bool> { SliceCount = 1 });
        Set("FMaxLifeTime", new Spread<double> { SliceCount = 1 })[0] = double.Parse(args[0]);
        Set("FTexCount", new Spread<int> { SliceCount = 1 })[0] = int.Parse(args[1]);
        var output = Set("FOutput", new Spread<Vector3D>());
        var age = Set("FAge", new Spread<double>());
        var textureIDs = Set("FTextureIDsout", new Spread<double>());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Expects eight space-separated numbers: time, bang (1 fires), position x y z, then
            // velocity x y z. For example, "2 1 0 0 0 1 0 0" bangs at time 2 at the origin with
            // velocity along x.
            var v = Array.ConvertAll(line.Split(' '), double.Parse);
            host.FTime = v[0];
            bang[0] = v[1] == 1;
            input[0] = new Vector3D(v[2], v[3], v[4]);
            velocity[0] = new Vector3D(v[5], v[6], v[7]);
            FNode.Evaluate(1);
            // Age and texture IDs are read at the same indices as the output slices.
            for (int i = 0; i < output.SliceCount; i++)
                Console.WriteLine($"{v[0]} {output[i].x} {output[i].y} {output[i].z} {age[i]} {textureIDs[i]}");
        }
    }
}
