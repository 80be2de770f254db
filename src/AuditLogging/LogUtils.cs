/*
 * Supplies the current user and client IP address for audit messages. On an exception it logs to
 * LocksmithLog.CommonLogger and returns whatever value it had reached. The user comes from the
 * first "subject" claim of the thread's ClaimsPrincipal, normalised so that a domain-qualified
 * name has an upper-case domain and a lower-case user. The address comes from the current HTTP
 * request. When none is found, or the request is from the IPv6 loopback, it falls back to an
 * address of this host resolved through DNS.
 */
using log4net;
using log4net.Config;
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;

namespace Common.AuditLogging
{
    public static class LogUtils
    {
        public static string GetUserName()
        {
            string userId = string.Empty;
            try
            {
                // A thread principal that is not a ClaimsPrincipal, such as a plain
                // WindowsPrincipal cast to null here, yields an empty user.
                ClaimsPrincipal claimsPrincipal = System.Threading.Thread.CurrentPrincipal as ClaimsPrincipal;
                if (claimsPrincipal != null)
                {
                    foreach (Claim claim in claimsPrincipal.Claims)
                    {
                        // Multiple types of claims are contained in the principal.
                        if (claim.Type.Equals("subject"))
                        {
                            // Display the name claim.
                            userId = claim.Value;
                            break;
                        }
                    }
                }
                if (string.IsNullOrEmpty(userId))
                {
                    return string.Empty;
                }
                else
                {

                    // Example: "corp\Bob" becomes "CORP\bob"; with more backslashes, later
                    // segments are dropped, so "a\b\c" becomes "A\b"; a name without a backslash
                    // keeps its case.
                    string[] SplitName = userId.Split('\\');
                    if (SplitName.Length > 1)
                    {
                        string domainName = SplitName[0].ToUpper();
                        string userName = SplitName[1].ToLower();
                        userId = domainName + "\\" + userName;
                    }
                }
                
            }
            catch (Exception ex)
            {
                LocksmithLog.CommonLogger.Error("LogUtils.GetUserName falied with the following exception ", ex);
            }
            return userId;
        }

        public static string GetIPAddress(bool GetLan = false)
        {
            string FEip = string.Empty;
            try
            {
                // The connection's address is preferred, as the client chooses the forwarded
                // header; that header may hold a comma-separated list, which is returned unchanged.
                FEip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                // Falls back from the socket address to the forwarded header, and then to
                // UserHostAddress; with no current HttpContext, the null access is caught and an
                // empty string is returned.
                if (string.IsNullOrEmpty(FEip))
                {
                    FEip = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
                }
                if (string.IsNullOrEmpty(FEip))
                {
                    FEip = HttpContext.Current.Request.UserHostAddress;
                }
                // Running Locally gives ::1 via configuration manager
                if (String.IsNullOrEmpty(FEip) || FEip.Trim() == "::1")
                {
                    GetLan = true;
                    FEip = string.Empty;
                }
                // Runs whenever the request gave no usable address, since an empty address has
                // already forced GetLan to true.
                if (GetLan && string.IsNullOrEmpty(FEip))
                {
                    string sHostName = Dns.GetHostName();
                    IPHostEntry ipE = Dns.GetHostEntry(sHostName);
                    IPAddress[] IpA = ipE.AddressList;
                    try
                    {
                        // Takes the second-to-last host address; with a single address the index
                        // is -1 and throws, so the first address is used; with none, a fresh DNS
                        // lookup runs, and failing that the literal loopback is returned.
                        FEip = IpA[IpA.Length - 2].ToString();
                    }
                    catch
                    {
                        try
                        {
                            FEip = IpA[0].ToString();
                        }
                        catch
                        {
                            try
                            {
                                IpA = Dns.GetHostAddresses(sHostName);
                                FEip = IpA[0].ToString();
                            }
                            catch
                            {
                                FEip = "127.0.0.1";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LocksmithLog.CommonLogger.Error("LogUtils.GetIPAddress falied with the following exception ", ex);
            }
            return FEip;
        }
    }
}
