// Stand-in for the .NET Framework's Microsoft.JScript.Vsa: the engine scripts are evaluated in,
// backed by a Jint engine.
namespace Microsoft.JScript.Vsa
{
    /// <summary>
    /// A script engine; globals persist between evaluations.
    /// </summary>
    public class VsaEngine
    {
        internal readonly Jint.Engine m_Engine = new Jint.Engine();

        public static VsaEngine CreateEngine()
        {
            return new VsaEngine();
        }
    }
}
