/*
 * Hosts the broker in this process on a loopback net.tcp endpoint, connects to it over a duplex
 * channel whose callback side is ClientCallback, and prints what each call returns. Both ends
 * share one unsecured binding and address, so the host must be open before the channel is used.
 * The process id and the session id from ConnectSession go into each later per-session call.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Milarex.AccountServices;
using Milarex.AccountServices.Stubs;

namespace Milarex.AccountServices.Example
{
    /// <summary>
    /// The client's side of the duplex contract: the broker asks it to validate, and sends it events.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class ClientCallback : IMilarexAccountServiceCallbackInterface
    {
        /// <summary>
        /// ConnectSession on the hosted broker calls this through the callback channel before it
        /// makes a session. Answering false would make it return no session id, and Main would then
        /// throw on .Value.
        /// </summary>
        public bool ValidateCallbackConnection()
        {
            return true;
        }

        public int GetAPIVersion()
        {
            return 0;
        }

        /// <summary>
        /// Only the event type is printed. The payload in eventArgs, such as what
        /// SendMessageToSession sends, is dropped.
        /// </summary>
        public void NotifyEvent(ServiceCallbackEventType type, object eventArgs)
        {
            Console.WriteLine("Event: " + type);
        }
    }

    /// <summary>
    /// Hosts the broker stand-in on 127.0.0.1 and uses the contract as a client would.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A non-numeric first argument makes int.Parse throw before anything is opened.
            var port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            var address = new Uri("net.tcp://127.0.0.1:" + port + "/MilarexAccountBroker");
            var binding = new NetTcpBinding(SecurityMode.None);

            var host = new ServiceHost(new MilarexAccountBroker(new Uri("http://127.0.0.1/")));
            host.AddServiceEndpoint(typeof(IMilarexAccountService), binding, address);
            host.Open();
            var factory = new DuplexChannelFactory<IMilarexAccountService>(new InstanceContext(new ClientCallback()), binding, new EndpointAddress(address));
            var broker = factory.CreateChannel();
            try
            {
                var processId = System.Diagnostics.Process.GetCurrentProcess().Id;
                Console.WriteLine("Service validates: " + broker.ValidateServiceConnection());

                var sessionId = broker.ConnectSession(processId, new SessionConnectionParams { CultureCode = "en-AU" }).Value;
                Console.WriteLine("Session connected (en-AU): " + sessionId);

                var licence = broker.GetLicenseForProduct(processId, sessionId, new MilarexAccountProductInfo { ApplicationId = "workbench", ProductName = "Milarex Workbench" }, new LicenseCreationParams());
                Console.WriteLine("Licence refused: " + licence.ErrorMessage);
                Console.WriteLine("Heartbeat: " + broker.HeartbeatLicenseCheck(sessionId, 0));

                // This call replaces the whole saved list. The read below gets back a copy of
                // these two entries.
                broker.SetSavedProductLicenseSelections(processId, sessionId, new List<ProductLicense>
                {
                    new ProductLicense { ApplicationId = "workbench", LicenseSourceID = "server-1" },
                    new ProductLicense { ApplicationId = "transport", LicenseSourceID = "dongle-1" },
                });
                foreach (var selection in broker.GetSavedProductLicenseSelections(processId, sessionId))
                {
                    Console.WriteLine("Saved selection: " + selection.ApplicationId + " from " + selection.LicenseSourceID);
                }

                var links = broker.GetMilarexAccountLinks(processId, sessionId);
                Console.WriteLine("Login: " + links.Login);
                Console.WriteLine("Register: " + links.Register);
                Console.WriteLine("Licence folder: " + broker.GetMilarexAccountBrokerLicenseFolder());
                Console.WriteLine("Local folder: " + broker.GetMilarexAccountBrokerLocalFolder());
                Console.WriteLine("Roaming folder: " + broker.GetMilarexAccountBrokerRoamingFolder());

                broker.DisconnectSession(processId, sessionId);
                // The hosted broker reports any session it can no longer find as faulted, so this
                // prints True after the disconnect.
                Console.WriteLine("Session disconnected, faulted: " + broker.GetSessionFaulted(processId, sessionId));
                return 0;
            }
            finally
            {
                // Close() can hang under Mono, so everything is aborted.
                ((ICommunicationObject)broker).Abort();
                factory.Abort();
                host.Abort();
            }
        }
    }
}
