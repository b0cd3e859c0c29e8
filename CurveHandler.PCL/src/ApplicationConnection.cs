/*
 * Holds API and network availability flags plus collected error messages, carried by CurveUser.
 */
using System.Collections.Generic;

namespace CurveHandler.PCL {
    public class ApplicationConnection {

        public bool ApiIsAvailable { get; set; }
        public bool NetworkIsAvailable { get; set; }
        public List<ErrorMessage> ErrorMessages { get; set; }

    }
}
