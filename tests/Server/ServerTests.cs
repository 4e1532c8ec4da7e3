/*
 * Calls the client's document and lookup repositories over HTTP against a Service on a free local
 * port. The tests check that a counted document round-trips and that a service error keeps its
 * status and message. Each test gets a new Service, and Utils.InitWebService points the global
 * client settings at its port with a timeout of 10.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MelriVik.Omni.Domain.DataModel.Base;
using MelriVik.Omni.Domain.DataModel.Inventory.Documents;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Lookup;
using MelriVik.Omni.Infrastructure.Data.Omniservice.Utils;
using OmniService;
using Xunit;
using ServerDocuments = MelriVik.Omni.Infrastructure.Data.Omniservice.Inventory.Documents.DocumentRepository;

namespace Tests.Server
{
    /// <summary>
    /// The client's document and lookup calls against the replacement service started on a free
    /// port; the service settings are global, hence the shared collection.
    /// </summary>
    [Collection("Database")]
    public class ServerTests : IDisposable
    {
        readonly Service service;
        /// <summary>
        /// The alias names the Omniservice DocumentRepository, the one that sends its calls to the
        /// service.
        /// </summary>
        readonly ServerDocuments documents = new ServerDocuments();

        public ServerTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            service = new Service(port);
            service.Start();
            Utils.InitWebService("device", Utils.AppType.IV_Inventory, "http://127.0.0.1:" + port + "/LSOmniService/appjson.svc", 10, "en");
        }

        public void Dispose()
        {
            service.Dispose();
        }

        [Fact]
        public void ASentDocumentHoldsItsCountedQuantity()
        {
            // PO-1001 is a purchase order to receive; its first line is in boxes from the vendor
            // Nordic Foods.
            Document document = documents.DocumentGet("PO-1001", "T0001", "S0001", DocumentInputType.Item, "W1", true);
            Assert.True(document.IsReceivePO);
            Assert.Equal("BOX", document.DocumentLines[0].UnitOfMeasure.Id);
            Assert.Equal("Nordic Foods", document.DocumentLines[0].Vendor.Name);
            document.DocumentLines[0].EnteredQty = 2;
            // A new line numbered 30000 reuses the second line's item and unit, so the send
            // carries one changed line, one untouched line and one added line.
            var added = new DocumentLine("30000") { Item = document.DocumentLines[1].Item, UnitOfMeasure = document.DocumentLines[1].UnitOfMeasure, EnteredQty = 3 };
            document.DocumentLines.Add(added);

            Assert.True(documents.DocumentSend(document, "S0001", "T0001", "1001", "W1"));

            Document again = documents.DocumentGetByRequestType("PO-1001", "T0001", DocumentInputType.Manual, false);
            // The lines come back in order with quantities 2, 0 and 3: the untouched line keeps
            // zero and the added line is stored.
            Assert.Equal(new decimal[] { 2, 0, 3 }, again.DocumentLines.Select(l => l.EnteredQty).ToArray());
        }

        [Fact]
        public void AnUnknownIdFailsWithTheServicesStatusAndMessage()
        {
            // V0999 does not exist on the service, and the call throws instead of returning a
            // value.
            var e = Assert.Throws<LSOmniException>(() => new LookupRepository().VendorLookupGet("V0999", "VEND", "S0001", "T0001"));
            Assert.Equal(StatusCode.NotFound, e.StatusCode);
            // The exception's message is the service's text as sent, and the NotFound status is
            // kept alongside it.
            Assert.Equal("Vendor V0999 not found", e.Message);
        }
    }
}
