/*
 * Holds SMTP settings and sends one plain message per SendEmail call, building a new SmtpClient
 * and MailMessage each time and disposing both afterwards. The result is a string that is empty on
 * success and holds error text otherwise, so callers must check it unless they pass
 * throwException. The parameterless constructor leaves Server empty and Port 0, which SendEmail
 * treats as not configured, so both must be set before any send. The sender display name depends
 * on DataConstants.HPSMReportHeaderResourceKey, which DataConstants.InitializeFromAppConfig fills
 * from configuration.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;

namespace Common
{
    public class EmailClient
    {
        public EmailClient()
        {
            Server = string.Empty;
            Port = 0;
            Recipients = string.Empty;
            Username = string.Empty;
            Password = string.Empty;
            Domain = string.Empty;
            EnableSsl = false;
            // Default credentials start switched on, so SendEmail ignores Username, Password and
            // Domain until this is set to false.
            UseDefaultCredentials = true;
            FromAddress = string.Empty;
            SubjectLine = string.Empty;
        }

        public EmailClient(string server, int port, string recipients, string username, string password, string domain, string fromAddress, string subjectLine, bool enableSsl, bool useDefaultCredentials)
        {
            Server = server;
            Port = port;
            Recipients = recipients;
            Username = username;
            Password = password;
            Domain = domain;
            EnableSsl = enableSsl;
            UseDefaultCredentials = useDefaultCredentials;
            FromAddress = fromAddress;
            SubjectLine = subjectLine;
        }

        public string Server { get; set; }

        public int Port { get; set; }

        public string Recipients { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }

        public bool EnableSsl { get; set; }

        public bool UseDefaultCredentials { get; set; }

        public string FromAddress { get; set; }

        public string SubjectLine { get; set; }

        // This method for backward compatibility
        public string SendEmail(string body)
        {
            // Uses the SubjectLine property as the subject, sends no attachments and never
            // rethrows, so any failure comes back only as the returned text.
            return SendEmail(SubjectLine, body);
        }

        public string SendEmail(string subject, string body, bool throwException = false, List<Attachment> attachments = null)
        {
            // This check runs before any network work; a client built with the default constructor
            // has Port 0, so it returns this text at once.
            if (string.IsNullOrEmpty(Server) || Port == 0)
            {
                return "EmailClient not initialized";
            }

            
            string failureText = string.Empty;

            try
            {
                var emailSenderName = "JetAdvantage Security Manager Service";
                // The key is compared in lower case. The configured default "stringHPSMReport"
                // lowercases to "stringhpsmreport", which does not match, so the first sender name
                // stays unless configuration sets the other key.
                if (DataConstants.HPSMReportHeaderResourceKey.ToLower() == "stringhpsireport")
                {
                    emailSenderName = "IXVEVO Printer Security Plug-in";
                }               

                using (var smtpClient = new SmtpClient
                {
                    Host = Server,
                    Port = Port,
                    EnableSsl = EnableSsl,
                    UseDefaultCredentials = UseDefaultCredentials,
                })
                {
                    if (!smtpClient.UseDefaultCredentials)
                    {
                        // A null or empty Domain selects the two-argument NetworkCredential;
                        // otherwise the domain is passed as well.
                        if (string.IsNullOrEmpty(Domain))
                        {
                            smtpClient.Credentials = new System.Net.NetworkCredential(Username, Password);
                        }
                        else
                        {
                            smtpClient.Credentials = new System.Net.NetworkCredential(Username, Password, Domain);
                        }
                    }

                    // An empty or malformed FromAddress makes the MailAddress constructor throw;
                    // the catch below handles that and returns the message as text.
                    using (var message = new MailMessage
                    {
                        From = new MailAddress(FromAddress, emailSenderName),
                        Subject = subject,
                        Body = body,
                        DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure,
                    })
                    {
                        // if an attachment is required
                        if (attachments != null)
                        {
                            // Disposing the MailMessage at the end of its using block also
                            // disposes these Attachment objects, so callers cannot reuse them
                            // after this call.
                            foreach (var file in attachments)
                            {
                                message.Attachments.Add(file);
                            }
                        }

                        // MailAddressCollection.Add accepts a comma-separated list, so Recipients
                        // may hold several addresses; an empty value throws and ends up in the
                        // general catch.
                        message.To.Add(Recipients);
                        smtpClient.Send(message);
                    }
                }
            }
            catch (SmtpException exception)
            {
                // SmtpException must be caught before Exception because it derives from it;
                // "throw;" rethrows with the original stack trace kept.
                if (throwException)
                {
                    throw;
                }
                else
                {
                    // Only one level of inner exception is appended, after a newline; deeper
                    // causes are left out.
                    failureText = exception.Message;
                    if (exception.InnerException != null)
                    {
                        failureText += Environment.NewLine + exception.InnerException.Message;
                    }
                }
            }
            catch (Exception exception)
            {
                if (throwException)
                {
                    throw;
                }
                else
                {
                    failureText = exception.Message;
                    if (exception.InnerException != null)
                    {
                        failureText += Environment.NewLine + exception.InnerException.Message;
                    }
                }
            }

            // An empty string here means the message was handed to the server without any
            // exception.
            return failureText;
        }
    }
}
