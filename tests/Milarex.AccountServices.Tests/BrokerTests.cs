using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Milarex.AccountServices;
using Milarex.AccountServices.Stubs;
using Xunit;

namespace Milarex.AccountServices.Tests
{
    public class BrokerTests
    {
        /// <summary>
        /// The broker calls back into this object while a client call is still waiting for its
        /// reply, so callbacks are neither serialized nor posted to the test thread's
        /// synchronization context, where they could block.
        /// </summary>
        [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
        private class Callback : IMilarexAccountServiceCallbackInterface
        {
            private readonly bool validates;

            public Callback(bool validates)
            {
                this.validates = validates;
            }

            /// <summary>
            /// Returning false makes ConnectSession return null and allocate no session.
            /// </summary>
            public bool ValidateCallbackConnection()
            {
                return validates;
            }

            public int GetAPIVersion()
            {
                return 0;
            }

            public void NotifyEvent(ServiceCallbackEventType type, object eventArgs)
            {
            }
        }

        /// <summary>
        /// Hosts the broker stand-in on a free loopback port and connects one client to it.
        /// </summary>
        private sealed class Connection : IDisposable
        {
            private readonly ServiceHost host;
            private readonly DuplexChannelFactory<IMilarexAccountService> factory;

            public Connection(bool callbackValidates = true)
            {
                // Port 0 makes the OS pick a free loopback port. The listener is stopped before
                // the host opens, so the host can bind that port.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();

                var address = new Uri("net.tcp://127.0.0.1:" + port + "/MilarexAccountBroker");
                // The host and the client factory must use this same binding, or the channel
                // cannot connect.
                var binding = new NetTcpBinding(SecurityMode.None);
                // The host is built around a single broker instance, so every call in one test
                // shares its state. Each test builds a new Connection, so session ids start again.
                host = new ServiceHost(new MilarexAccountBroker(new Uri("http://127.0.0.1/")));
                host.AddServiceEndpoint(typeof(IMilarexAccountService), binding, address);
                host.Open();
                // A duplex channel needs an InstanceContext to route the broker's callbacks to
                // this client.
                factory = new DuplexChannelFactory<IMilarexAccountService>(new InstanceContext(new Callback(callbackValidates)), binding, new EndpointAddress(address));
                Broker = factory.CreateChannel();
            }

            public IMilarexAccountService Broker { get; }

            /// <summary>
            /// Abort is used because it neither waits nor throws when a channel is already faulted.
            /// The client closes first, then the factory, then the host.
            /// </summary>
            public void Dispose()
            {
                ((ICommunicationObject)Broker).Abort();
                factory.Abort();
                host.Abort();
            }
        }

        /// <summary>
        /// ProcessId + 1 is used as a second, unrelated process.
        /// </summary>
        private const int ProcessId = 4242;

        [Fact]
        public void SessionsConnectAndDisconnectPerProcess()
        {
            using (var connection = new Connection())
            {
                var broker = connection.Broker;
                Assert.True(broker.ValidateServiceConnection());
                var first = broker.ConnectSession(ProcessId, new SessionConnectionParams { CultureCode = "en-AU" }).Value;
                var second = broker.ConnectSession(ProcessId, new SessionConnectionParams { CultureCode = "fr-FR" }).Value;
                var other = broker.ConnectSession(ProcessId + 1, new SessionConnectionParams()).Value;
                // Session ids come from one counter shared by all processes, so the other process
                // gets 3, not 1.
                Assert.Equal(new[] { 1, 2, 3 }, new[] { first, second, other });

                Assert.False(broker.GetSessionFaulted(ProcessId, first));
                // A session is only found under the process that made it. Disconnecting it through
                // another process leaves it open.
                Assert.True(broker.GetSessionFaulted(ProcessId + 1, first));
                broker.DisconnectSession(ProcessId + 1, first);
                Assert.False(broker.GetSessionFaulted(ProcessId, first));

                broker.DisconnectSession(ProcessId, first);
                Assert.True(broker.GetSessionFaulted(ProcessId, first));
                Assert.False(broker.GetSessionFaulted(ProcessId, second));

                // Only this process's sessions close; the other process's session 3 stays open.
                broker.DisconnectAllSessionsForProcess(ProcessId);
                Assert.True(broker.GetSessionFaulted(ProcessId, second));
                Assert.False(broker.GetSessionFaulted(ProcessId + 1, other));
            }
        }

        [Fact]
        public void NoSessionIsMadeWhenTheCallbackDoesNotValidate()
        {
            using (var connection = new Connection(callbackValidates: false))
            {
                Assert.Null(connection.Broker.ConnectSession(ProcessId, new SessionConnectionParams { CultureCode = "en-AU" }));
                // Id 1 was never allocated, so it reads as faulted.
                Assert.True(connection.Broker.GetSessionFaulted(ProcessId, 1));
            }
        }

        [Fact]
        public void EveryLicenceIsRefusedAndTheHeartbeatFindsItInvalid()
        {
            using (var connection = new Connection())
            {
                var broker = connection.Broker;
                var sessionId = broker.ConnectSession(ProcessId, new SessionConnectionParams()).Value;

                var licence = broker.GetLicenseForProduct(ProcessId, sessionId, new MilarexAccountProductInfo { ApplicationId = "workbench", ProductName = "Milarex Workbench" },
                    new LicenseCreationParams { LicenseSourceID = "server-1" });
                Assert.Null(licence.Value);
                Assert.Contains("Milarex Workbench", licence.ErrorMessage);

                var borrow = broker.BorrowLicense(ProcessId, sessionId, new BorrowLicenseParams { ApplicationId = "workbench", ExpiryDate = DateTimeOffset.Now.AddDays(7) });
                Assert.False(borrow.Value);
                Assert.NotNull(borrow.ErrorMessage);

                // With every licence refused, the heartbeat for licence 0 reports Invalid.
                Assert.Equal(MilarexAccountLicenseEndReason.Invalid, broker.HeartbeatLicenseCheck(sessionId, 0));
            }
        }

        [Fact]
        public void SavedSelectionsAreReplacedBySetAndByTheParameterObject()
        {
            using (var connection = new Connection())
            {
                var broker = connection.Broker;
                var sessionId = broker.ConnectSession(ProcessId, new SessionConnectionParams()).Value;

                broker.SetSavedProductLicenseSelections(ProcessId, sessionId, new List<ProductLicense>
                {
                    new ProductLicense { ApplicationId = "workbench", LicenseSourceID = "server-1" },
                    new ProductLicense { ApplicationId = "transport", LicenseSourceID = "dongle-1" },
                });
                Assert.Equal(new[] { "workbench/server-1", "transport/dongle-1" },
                    broker.GetSavedProductLicenseSelections(ProcessId, sessionId).Select(s => s.ApplicationId + "/" + s.LicenseSourceID));

                // The update replaces the whole list rather than merging, so the workbench entry
                // is gone afterwards.
                broker.UpdateSavedProductLicenseSelections(ProcessId, sessionId, new UpdateSavedProductLicenseSelectionsParameters
                {
                    Selections = new List<ProductLicense> { new ProductLicense { ApplicationId = "transport", LicenseSourceID = "server-2" } },
                });
                Assert.Equal(new[] { "transport/server-2" },
                    broker.GetSavedProductLicenseSelections(ProcessId, sessionId).Select(s => s.ApplicationId + "/" + s.LicenseSourceID));
            }
        }
    }
}
