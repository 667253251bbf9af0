using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using Milarex.AccountServices;
using Xunit;

namespace Milarex.AccountServices.Tests
{
    public class ContractTests
    {
        /// <summary>
        /// If the contract cannot be described, this throws once when the type initializes, and
        /// every test fails.
        /// </summary>
        private static readonly ContractDescription Contract = ContractDescription.GetContract(typeof(IMilarexAccountService));

        /// <summary>
        /// Known types let a value declared as object or as an interface come back as its concrete
        /// type. The stream is rewound so the read starts at the beginning.
        /// </summary>
        private static T RoundTrip<T>(T value, IEnumerable<Type> knownTypes)
        {
            var serializer = new DataContractSerializer(typeof(T), knownTypes);
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void ServiceAndCallbackContractsLoadWithTheirWireNames()
        {
            Assert.Equal("http://www.milarex.com/workbench", Contract.Namespace);
            Assert.Equal(typeof(IMilarexAccountServiceCallbackInterface), Contract.CallbackContractType);

            var names = Contract.Operations.Select(o => o.Name).ToList();
            Assert.Equal(names.Count, names.Distinct().Count());
            foreach (var name in new[] { "ReturnBorrowedLicense", "ReturnBorrowedLicenseParameters", "GetGroupsParameters", "GetSupportCasesParameters", "GetServicesParameters", "GetMilarexAccountBrokerFolder" })
            {
                Assert.Contains(name, names);
            }
            Assert.DoesNotContain("GetMilarexAccountBrokerLocalFolder", names);

            // One-way or output-first operations are the callback operations. The exact match also
            // means no service operation is one-way.
            var callbacks = Contract.Operations.Where(o => o.IsOneWay || o.Messages[0].Direction == MessageDirection.Output).Select(o => o.Name).ToList();
            Assert.Equal(new[] { "GetAPIVersion", "NotifyEvent", "ValidateCallbackConnection" }, callbacks.OrderBy(n => n));

            var parts = Contract.Operations.First(o => o.Name == "GetSupportCases").Messages[0].Body.Parts.Select(p => p.Name);
            // Parts keep parameter order and parameter names, which are the wire names.
            Assert.Equal(new[] { "processID", "supportID", "openCasesOnly", "casesSinceDateOnly" }, parts);
            var token = Contract.Operations.First(o => o.Name == "GetGenericServiceToken").Messages[0].Body.Parts.Select(p => p.Name);
            // The name is matched exactly as spelled because it is the wire name. Renaming the
            // parameter changes the message.
            Assert.Contains("requestedDureation", token);
        }

        [Fact]
        public void FullDownloadInfoKeepsItsDependenciesAndDescription()
        {
            var info = new BrokerDownloadInfoFull
            {
                Id = "d1",
                Dependencies = new Dictionary<string, List<IMilarexDownloadDependency>>
                {
                    ["windows"] = new List<IMilarexDownloadDependency> { new MilarexDownloadDependency { Name = "Runtime", Matches = MilarexDownloadDependency.AtLeast, Version = "4.8" } },
                },
                Description = new List<IMilarexDownloadDescription> { new MilarexDownloadDescription { Content = "Notes", LanguageAndCultureCode = "en-AU", Type = "text" } },
            };

            // No extra known types are passed. The concrete dependency and description types must
            // be declared by the data contract itself.
            var copy = RoundTrip(info, Type.EmptyTypes);

            var dependency = Assert.IsType<MilarexDownloadDependency>(Assert.Single(copy.Dependencies["windows"]));
            // The AtLeast constant serializes as "At Least".
            Assert.Equal(("Runtime", "At Least", "4.8"), (dependency.Name, dependency.Matches, dependency.Version));
            var description = Assert.IsType<MilarexDownloadDescription>(Assert.Single(copy.Description));
            Assert.Equal(("Notes", "en-AU", "text"), (description.Content, description.LanguageAndCultureCode, description.Type));
        }

        [Fact]
        public void OperationKnownTypesCarryNotifyEventPayloadsAndWorkbenchProcessIds()
        {
            var notify = Contract.Operations.First(o => o.Name == "NotifyEvent").KnownTypes;
            var update = new LicenseSessionUpdatedStruct { LicenseSessionID = 7, NewLicenseInfo = new BrokerLicenseSessionInfo { LicenseSessionID = 8, LicenseType = "floating" } };
            // The value is declared as object, so the concrete type is found only through
            // NotifyEvent's known types.
            var updateCopy = Assert.IsType<LicenseSessionUpdatedStruct>(RoundTrip<object>(update, notify));
            Assert.Equal((7, 8, "floating"), (updateCopy.LicenseSessionID, updateCopy.NewLicenseInfo.LicenseSessionID, updateCopy.NewLicenseInfo.LicenseType));

            var message = new NotifyMessageInformation { Message = "hello" };
            Assert.Equal("hello", Assert.IsType<NotifyMessageInformation>(RoundTrip<object>(message, notify)).Message);

            var processIds = Contract.Operations.First(o => o.Name == "GetWorkbenchProcessIds").KnownTypes;
            // An interface-typed list deserializes only if this operation's known types include a
            // concrete list type.
            Assert.Equal(new[] { 3, 5 }, RoundTrip<IReadOnlyList<int>>(new List<int> { 3, 5 }, processIds));
        }
    }
}
