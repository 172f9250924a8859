/*
 * Holds an application's name, version, change date and hex signature text for JSON, plus a
 * verification flag.
 */
using Telririo.Common.ExceptionHandling;
using System.Security.Cryptography;
using System.Runtime.Serialization;

namespace Telririo.Shared.Common.Signature
{
  [DataContract]
  public class JsonSignature
  {
    [DataMember]
    public string ApplicationName { get; set; }

    [DataMember]
    public string ApplicationVersion { get; set; }

    [DataMember]
    public string ChangeDate { get; set; }

    [DataMember]
    public string Signature { get; set; }

    /// <summary>
    /// This is not a data member, so it is never written to or read from the JSON.
    /// </summary>
    public bool Verified { get; internal set; }
  }
}
