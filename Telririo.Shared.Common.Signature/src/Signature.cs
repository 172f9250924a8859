/*
 * Builds Signature values that describe the running application. Default reads product name and
 * version from the entry assembly's file version info and stamps the current local time. Valid is
 * Default marked as verified. InValid uses placeholder text and the minimum date. Each getter
 * builds a fresh value on every read.
 */
using System;
using Telririo.Common.ExceptionHandling;
using System.Reflection;
using System.Diagnostics;

namespace Telririo.Shared.Common.Signature
{
  public struct Signature
  {
    public string ApplicationName { get; set; }
    public string ApplicationVersion { get; set; }
    public string ChangeDate { get; set; }
    public bool Verified { get; set; }

    public static Signature Default
    {
      get
      {
        Signature signature = new Signature();

        // GetEntryAssembly can return null, for example under unmanaged hosts, so the executing
        // assembly is used instead.
        FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location);

        signature.ApplicationName = fileVersionInfo.ProductName;
        // Both empty checks throw before anything is returned, so Default and Valid never yield a
        // blank name or version.
        if (String.IsNullOrEmpty(signature.ApplicationName))
          throw new TelririoException("Application.ProductName is not set properly so no valid signature can be created");
        signature.ApplicationVersion = fileVersionInfo.ProductVersion;
        if (String.IsNullOrEmpty(signature.ApplicationVersion))
          throw new TelririoException("Application.ProductVersion is not set properly so no valid signature can be created");
        // Uses day-first, 24-hour text in local time, not UTC.
        signature.ChangeDate = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");

        return signature;
      }
    }

    public static Signature Valid
    {
      get
      {
        Signature signature = Signature.Default;
        signature.Verified = true;
        return signature;
      }
    }

    public static Signature InValid
    {
      get
      {
        Signature signature = new Signature();
        signature.ApplicationName = "unknown";
        signature.ApplicationVersion = "unknown";
        signature.ChangeDate = DateTime.MinValue.ToString("dd.MM.yyyy HH:mm:ss");
        signature.Verified = false;

        return signature;
      }
    }
  }
}
