using System.Collections.Generic; 
using System.Xml.Serialization;
 
namespace Solterix.Common { 
    /// <summary>
    /// This class is used for storing the parsed args from the application command line.
    /// </summary>
    public class NamedPipeXmlPayload { 
        /// <summary>
        /// This element name is part of the XML exchanged between instances; both ends use this
        /// type.
        /// </summary>
        [XmlElement("CommandLineArguments")] 
        public List<string> CommandLineArguments { get; set; } = new List<string>();
    }
}
