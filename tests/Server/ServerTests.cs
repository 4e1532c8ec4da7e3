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

        string[] Ids(string storeId, DocumentValueType valueType, string value, DocumentProcessType processType, string locationNo, DocumentType documentType)
        {
            return documents.DocumentsGet(storeId, "", valueType, value, processType, locationNo, documentType, DocumentInputType.Item, false)
                .Select(d => d.Id).ToArray();
        }

        [Fact]
        public void DocumentsAreFilteredByStoreKindLocationValueAndNew()
        {
            Assert.Equal(new[] { "TO-1001", "TO-1002" }, Ids("S0001", DocumentValueType.TransferOrder, "", DocumentProcessType.Pick, "W1", DocumentType.All));
            Assert.Equal(new[] { "TO-1001" }, Ids("S0001", DocumentValueType.TransferOrder, "W2", DocumentProcessType.Pick, "W1", DocumentType.All));
            Assert.Equal(new[] { "TO-1002" }, Ids("S0001", DocumentValueType.TransferOrder, "", DocumentProcessType.Pick, "W1", DocumentType.New));
            Assert.Equal(new[] { "TO-1004" }, Ids("S0001", DocumentValueType.TransferOrder, "", DocumentProcessType.Receive, "W2", DocumentType.All));
            Assert.Equal(new[] { "TO-2001" }, Ids("S0002", DocumentValueType.TransferOrder, "", DocumentProcessType.Pick, "", DocumentType.All));

            var active = documents.ActiveDocumentValuesGet(DocumentValueType.SalesOrder, "", DocumentProcessType.Pick, "", DocumentType.All, "S0001", "T0001");
            Assert.Equal(2, active.Single(v => v.Value == "C0001").NumberOfDocuments);
            Assert.Equal("Fjord Cafe", active.Single(v => v.Value == "C0001").Description);

            var variant = new ItemDocument { ItemId = "I0004", VariantId = "004" };
            Assert.Equal(new[] { "PO-1003" }, documents.ItemDocumentsGet(DocumentValueType.PurchaseOrder, "", DocumentProcessType.Receive, "W1", variant, "S0001", "T0001", DocumentInputType.Item, false).Select(d => d.Id).ToArray());
            var both = new ItemDocument { ItemId = "I0001", ItemId2 = "I0002" };
            Assert.Equal(new[] { "SO-1001" }, documents.ItemDocumentsGet(DocumentValueType.SalesOrder, "", DocumentProcessType.Pick, "", both, "S0001", "T0001", DocumentInputType.Item, false).Select(d => d.Id).ToArray());
        }

        [Fact]
        public void ASentDocumentHoldsItsCountedQuantity()
        {
            Document document = documents.DocumentGet("PO-1001", "T0001", "S0001", DocumentInputType.Item, "W1", true);
            Assert.True(document.IsReceivePO);
            Assert.Equal("BOX", document.DocumentLines[0].UnitOfMeasure.Id);
            Assert.Equal("Nordic Foods", document.DocumentLines[0].Vendor.Name);
            document.DocumentLines[0].EnteredQty = 2;
            var added = new DocumentLine("30000") { Item = document.DocumentLines[1].Item, UnitOfMeasure = document.DocumentLines[1].UnitOfMeasure, EnteredQty = 3 };
            document.DocumentLines.Add(added);

            Assert.True(documents.DocumentSend(document, "S0001", "T0001", "1001", "W1"));

            Document again = documents.DocumentGetByRequestType("PO-1001", "T0001", DocumentInputType.Manual, false);
            Assert.Equal(new decimal[] { 2, 0, 3 }, again.DocumentLines.Select(l => l.EnteredQty).ToArray());
            Assert.Equal(0, again.DocumentLines[0].OutstandingQty);
            Assert.Single(service.Data.Table("SentDocuments"));
        }

        [Fact]
        public void UnknownIdsAndOtherStoresDocumentsAreNotFound()
        {
            var lookups = new LookupRepository();
            var e = Assert.Throws<LSOmniException>(() => lookups.VendorLookupGet("V0999", "VEND", "S0001", "T0001"));
            Assert.Equal(StatusCode.NotFound, e.StatusCode);
            Assert.Equal("Vendor V0999 not found", e.Message);
            e = Assert.Throws<LSOmniException>(() => lookups.ItemLookupGet("", "7999999999999", "", "ITEM", "", "S0001", "T0001"));
            Assert.Equal(StatusCode.NotFound, e.StatusCode);
            e = Assert.Throws<LSOmniException>(() => documents.DocumentGetByRequestType("PO-2001", "T0001", DocumentInputType.Manual, false));
            Assert.Equal(StatusCode.NotFound, e.StatusCode);
        }

        [Fact]
        public void AnItemFoundByBarcodeShowsItsVariantsPriceAndStock()
        {
            var lines = new LookupRepository().ItemLookupGet("", "7000000000042", "", "ITEM", "", "S0001", "T0001").Lines;
            Func<string, string> value = caption => lines.Single(l => l.Caption == caption).Value;
            Assert.Equal("001 RED M", value("Variant"));
            Assert.Equal("12.00", value("Price PCS 001"));
            Assert.Equal("5", value("Stock W1"));
            Assert.Equal("0", value("Stock W2"));
        }
    }
}
