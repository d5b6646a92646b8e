/*
 * XML-serialized AI settings that hold only whether to lock on target.
 */
namespace SyderRetro
{
    using System.Xml.Serialization;


    [XmlType("AIParams")]
    public class AIParams
    {
        [XmlElement("LockOnTarget")] public bool lockOnTarget;
    }

}
