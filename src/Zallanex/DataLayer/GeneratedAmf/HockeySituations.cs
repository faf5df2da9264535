/*
 * Turns one AMF associative array into a hockey situation record. The constructor passes the array
 * straight to Deserialize, which copies id, title and code by key, and DisplayName joins code and
 * title for display. The HockeyVideosHockeySituation set starts empty, and nothing in this class
 * fills it.
 */
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf {

    public class HockeySituations {

        public int id;
        public string title; 
        public string code; 

        public System.Collections.Generic.HashSet<HockeyVideos> HockeyVideosHockeySituation = new System.Collections.Generic.HashSet<HockeyVideos>();

        public HockeySituations(global::Interlace.Amf.AmfArray amf) {
            Deserialize(amf);
        }

        /// <summary>
        /// With code "G1" and title "Goal" this returns "[G1] Goal".
        /// </summary>
        public string DisplayName {
            get {
                return string.Format("[{0}] {1}", code, title);
            }
        }

        /// <summary>
        /// If the title or code key is absent, that field becomes string.Empty, so both are
        /// non-null afterwards. A missing id leaves the field at 0. An id that is present but not
        /// numeric makes Convert.ToInt32 throw out of the constructor.
        /// </summary>
        private void Deserialize(global::Interlace.Amf.AmfArray amf) {
            object temp;
            if (amf.AssociativeElements.TryGetValue("id", out temp)) {
                id = System.Convert.ToInt32(temp);
            }

            if (amf.AssociativeElements.TryGetValue("title", out temp)) {
                title = System.Convert.ToString(temp);
            } else {
                title = string.Empty;
            }

            if (amf.AssociativeElements.TryGetValue("code", out temp)) {
                code = System.Convert.ToString(temp);
            } else {
                code = string.Empty;
            }
        }

        /// <summary>
        /// Static string constants named after Medwedi and Adversary situations; nothing in this
        /// class reads them.
        /// </summary>
        public static readonly string MedwediFacedown = "Medwedi_facedown"; 
        public static readonly string MedwediUnsuccessGoal = "Medwedi_unsuccessGoal"; 
        public static readonly string MedwediUnsuccessPass = "Medwedi_unsuccessPass"; 
        public static readonly string MedwediHardknock = "Medwedi_hardknock"; 
        public static readonly string MedwediGoal = "Medwedi_successGoal"; 
        public static readonly string MedwediPass = "Medwedi_pass"; 
        public static readonly string AdversaryFacedown = "Adversary_facedown"; 
        public static readonly string AdversaryUnsuccessGoal = "Adversary_unsuccessGoal"; 
        public static readonly string AdversaryHardknock = "Adversary_hardknock"; 
        public static readonly string AdversaryGoal = "Adversary_successGoal"; 
    }
}
