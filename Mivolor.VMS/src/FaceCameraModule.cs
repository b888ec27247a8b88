/*
 * Configuration of the server-side, indexable face analytics module, adding HighQuality and
 * UseOpenCV switches to CameraModule. The copy constructor copies base state and both switches,
 * and Clone uses it. Equals compares base state plus both switches. GetHashCode depends only on
 * the fixed module ID, so every instance of this type hashes alike, which stays consistent with
 * Equals.
 */
#region

using System;
using Mivolor.VMS.Properties;

#endregion

namespace Mivolor.VMS
{
    [Serializable]
    public class FaceCameraModule: CameraModule
    {
        /// <summary>
        /// Fixed identifier that ID returns for every instance of this module.
        /// </summary>
        public static readonly Guid ModuleID = new Guid("{4A48D355-9795-4C21-A22B-19A9F5E22DE1}");
        public override Guid ID { get { return ModuleID; } }
        public static String ModuleName { get { return Resources.FaceCameraModule_ModuleName; } }
        public override Boolean IsServerAnalytics { get { return true; } }
        public override Boolean IsIndexable { get { return true; } }

       
        public Boolean HighQuality { get; set; }
        public Boolean UseOpenCV { get; set; }


        public FaceCameraModule()
        {

        }

        public FaceCameraModule(FaceCameraModule config): base(config)
        {
            
            HighQuality = config.HighQuality;
            UseOpenCV = config.UseOpenCV;


        }


        public override Object Clone()
        {
            return new FaceCameraModule(this);
        }

        public override Boolean Equals(Object obj)
        {
            var module = obj as FaceCameraModule;
            return module != null &&
                   base.Equals(module) &&
                    
                   HighQuality == module.HighQuality && UseOpenCV == module.UseOpenCV;
        }

        public override Int32 GetHashCode()
        {
            return ID.GetHashCode();
        }

        /// <summary>
        /// Events raised by this module are tagged as Face.
        /// </summary>
        public override CameraEventType? GetEventType()
        {
            return CameraEventType.Face;
        }

        public override String GetModuleName()
        {
            return ModuleName;
        }
    }
}
