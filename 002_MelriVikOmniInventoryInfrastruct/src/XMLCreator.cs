/*
 * Builds the XML request bodies for four endpoint operations and returns each one as a single
 * string. Every method creates its own XmlDocument with a version 1.0 declaration that carries the
 * encoding set in the constructor and standalone "no". Each document has a Request root holding a
 * Request_ID constant and a Request_Body whose first two children are the terminal id as HHT_ID
 * and the store id as Store_No. The customer and vendor requests then add the last record key and
 * a Data_Action chosen from the update type. The setup request adds a device id and a fixed
 * App_ID, and the work request adds nothing more. The encoding field is the only shared state, and
 * no method changes it.
 */
using System.Xml;
using MelriVik.Omni.Domain.DataModel.Base.Replication;
using MelriVik.Omni.Domain.DataModel.Inventory.Menus.ActionItems;
using MelriVik.Omni.Domain.DataModel.Inventory.Terminals;
using MelriVik.Omni.Domain.DataModel.Base.Setup;

namespace MelriVik.Omni.Inventory.Infrastructure.Replication
{
    public class XMLCreator
    {
        /// <summary>
        /// Used only as the encoding attribute of each declaration. OuterXml returns a .NET string,
        /// so the caller must encode the bytes as UTF-8 for the declared encoding to be accurate.
        /// </summary>
        string wsEncoding;
        const string GetCustomerDataRequestId = "IM_GET_CUSTOMERS_DATA";
        const string GetVendorDataRequestId = "IM_GET_VENDORS_DATA";
        const string GetSetupDataRequestId = "IM_GET_SETUP_DATA";
        const string GetWorkDataRequestId = "IM_GET_WORK_DATA"; 

        public XMLCreator()
        {
            this.wsEncoding = "utf-8";
        }

        /// <summary>
        /// Request_ID is the only difference from the vendor request. A null terminal or store
        /// throws NullReferenceException when its Id is read.
        /// </summary>
        public string CreateCustomerDataRequestXML(DataUpdateType dataUpdateType, string lastRecordKey, Terminal terminal, Store store)
        {
            // Request
            // |- Request_ID
            // |- Request_Body ---
            //                   |- HHT_ID
            //                   |- Store_No
            //                   |- Last_Record_Key
            //                   |- Data_Action (All | Update)
            //

            XmlDocument xmlDoc = new XmlDocument();

            XmlDeclaration xmldecl;
            // The declaration must be the document's first child, so it is appended before the
            // root element.
            xmldecl = xmlDoc.CreateXmlDeclaration("1.0", this.wsEncoding, "no");
            xmlDoc.AppendChild(xmldecl);

            // A document accepts only one root element, so every later element is placed under
            // root or requestBody.
            XmlElement root = xmlDoc.CreateElement("Request");
            xmlDoc.AppendChild(root);

            XmlElement requestID = xmlDoc.CreateElement("Request_ID");
            requestID.InnerText = GetCustomerDataRequestId;
            root.AppendChild(requestID);

            XmlElement requestBody = xmlDoc.CreateElement("Request_Body");
            root.AppendChild(requestBody);

            XmlElement hhtId = xmlDoc.CreateElement("HHT_ID");
            hhtId.InnerText = terminal.Id.ToString();
            requestBody.AppendChild(hhtId);

            XmlElement storeNo = xmlDoc.CreateElement("Store_No");
            storeNo.InnerText = store.Id.ToString();
            requestBody.AppendChild(storeNo);

            XmlElement lastRecordKeyElement = xmlDoc.CreateElement("Last_Record_Key");
            // InnerText is escaped on output, so characters such as < or & in the key reach the
            // endpoint as entities and do not break the markup.
            lastRecordKeyElement.InnerText = lastRecordKey;
            requestBody.AppendChild(lastRecordKeyElement);

            XmlElement dataAction = xmlDoc.CreateElement("Data_Action");
            // LastKeyOnly maps to All; KeyAndRecordsRemaining, like any other value, maps to
            // Update.
            if (dataUpdateType == DataUpdateType.LastKeyOnly)
            {
                dataAction.InnerText = "All";
            }
            else
            {
                dataAction.InnerText = "Update";
            }
            requestBody.AppendChild(dataAction);

            // OuterXml has no indentation or line breaks, for example <?xml version="1.0"
            // encoding="utf-8"
            // standalone="no"?><Request><Request_ID>IM_GET_CUSTOMERS_DATA</Request_ID><Request_Body>...
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Uses the same element order and Data_Action mapping as the customer request, with the
        /// vendor Request_ID.
        /// </summary>
        public string CreateVendorDataRequestXML(DataUpdateType dataUpdateType, string lastRecordKey, Terminal terminal, Store store)
        {
            // Request
            // |- Request_ID
            // |- Request_Body ---
            //                   |- HHT_ID
            //                   |- Store_No
            //                   |- Last_Record_Key
            //                   |- Data_Action (All | Update)
            //

            XmlDocument xmlDoc = new XmlDocument();

            XmlDeclaration xmldecl;
            xmldecl = xmlDoc.CreateXmlDeclaration("1.0", this.wsEncoding, "no");
            xmlDoc.AppendChild(xmldecl);

            XmlElement root = xmlDoc.CreateElement("Request");
            xmlDoc.AppendChild(root);

            XmlElement requestID = xmlDoc.CreateElement("Request_ID");
            requestID.InnerText = GetVendorDataRequestId;
            root.AppendChild(requestID);

            XmlElement requestBody = xmlDoc.CreateElement("Request_Body");
            root.AppendChild(requestBody);

            XmlElement hhtId = xmlDoc.CreateElement("HHT_ID");
            hhtId.InnerText = terminal.Id.ToString();
            requestBody.AppendChild(hhtId);

            XmlElement storeNo = xmlDoc.CreateElement("Store_No");
            storeNo.InnerText = store.Id.ToString();
            requestBody.AppendChild(storeNo);

            XmlElement lastRecordKeyElement = xmlDoc.CreateElement("Last_Record_Key");
            lastRecordKeyElement.InnerText = lastRecordKey;
            requestBody.AppendChild(lastRecordKeyElement);

            XmlElement dataAction = xmlDoc.CreateElement("Data_Action");
            if (dataUpdateType == DataUpdateType.LastKeyOnly)
            {
                dataAction.InnerText = "All";
            }
            else
            {
                dataAction.InnerText = "Update";
            }
            requestBody.AppendChild(dataAction);            

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Unlike the data requests, it carries no record key or update type; it adds the device's
        /// EncryptedUniqueIdAndMajorVersion value as Device_Unique_ID and a fixed App_ID.
        /// </summary>
        public string CreateSetupDataRequestXML(Terminal terminal, Store store, MobileDevice mobileDevice)
        {
            // Request
            // |- Request_ID
            // |- Request_Body ---
            //                   |- HHT_ID
            //                   |- Store_No
            //                   |- Device_Unique_ID
            //                   |- App_ID
            //

            XmlDocument xmlDoc = new XmlDocument();

            XmlDeclaration xmldecl;
            xmldecl = xmlDoc.CreateXmlDeclaration("1.0", this.wsEncoding, "no");
            xmlDoc.AppendChild(xmldecl);

            XmlElement root = xmlDoc.CreateElement("Request");
            xmlDoc.AppendChild(root);

            XmlElement requestID = xmlDoc.CreateElement("Request_ID");
            requestID.InnerText = GetSetupDataRequestId;
            root.AppendChild(requestID);

            XmlElement requestBody = xmlDoc.CreateElement("Request_Body");
            root.AppendChild(requestBody);

            XmlElement hhtId = xmlDoc.CreateElement("HHT_ID");
            hhtId.InnerText = terminal.Id.ToString();
            requestBody.AppendChild(hhtId);

            XmlElement storeNo = xmlDoc.CreateElement("Store_No");
            storeNo.InnerText = store.Id.ToString();
            requestBody.AppendChild(storeNo);

            XmlElement deviceUniqueID = xmlDoc.CreateElement("Device_Unique_ID");
            deviceUniqueID.InnerText = mobileDevice.EncryptedUniqueIdAndMajorVersion;
            requestBody.AppendChild(deviceUniqueID);

            XmlElement appId = xmlDoc.CreateElement("App_ID");
            // This value is the same in every setup request, whatever the terminal, store or
            // device.
            appId.InnerText = "INV";
            requestBody.AppendChild(appId);

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// The smallest request: only the terminal and store ids under Request_Body.
        /// </summary>
        public string CreateWorkDataRequestXML(Terminal terminal, Store store)
        {
            // Request
            // |- Request_ID
            // |- Request_Body ---
            //                   |- HHT_ID
            //                   |- Store_No
            //

            XmlDocument xmlDoc = new XmlDocument();

            XmlDeclaration xmldecl;
            xmldecl = xmlDoc.CreateXmlDeclaration("1.0", this.wsEncoding, "no");
            xmlDoc.AppendChild(xmldecl);

            XmlElement root = xmlDoc.CreateElement("Request");
            xmlDoc.AppendChild(root);

            XmlElement requestID = xmlDoc.CreateElement("Request_ID");
            requestID.InnerText = GetWorkDataRequestId;
            root.AppendChild(requestID);

            XmlElement requestBody = xmlDoc.CreateElement("Request_Body");
            root.AppendChild(requestBody);

            XmlElement hhtId = xmlDoc.CreateElement("HHT_ID");
            hhtId.InnerText = terminal.Id.ToString();
            requestBody.AppendChild(hhtId);

            XmlElement storeNo = xmlDoc.CreateElement("Store_No");
            storeNo.InnerText = store.Id.ToString();
            requestBody.AppendChild(storeNo);

            return xmlDoc.OuterXml;
        }

    }
}
