using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace DALDARA.Mobile.WebService {
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name="CoreEditorServiceSoapBinding", Namespace="http://services.daldara.com/CoreEditorService")]
    public class CoreEditorService : SoapHttpClientProtocol {
        public CoreEditorService() {
            this.Url = "http://localhost:8080/services/CoreEditorService";
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getAllRooms() {
            object[] results = this.Invoke("getAllRooms", new object[] {});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getAllFloorEquipmentInContainer([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getAllFloorEquipmentInContainer", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getAllEquipmentInContainer([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getAllEquipmentInContainer", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getAllBladeEnclosuresInContainer([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getAllBladeEnclosuresInContainer", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getAllCustomPropertiesInContainer([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getAllCustomPropertiesInContainer", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getAllEquipmentKeywordsInContainer([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getAllEquipmentKeywordsInContainer", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getAllCatalogKeywordsInCategory([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getAllCatalogKeywordsInCategory", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getAllConnectedInRackPowerCables([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getAllConnectedInRackPowerCables", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getConnectorRoutes([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getConnectorRoutes", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getAllCatalogEntitiesInCategory([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getAllCatalogEntitiesInCategory", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getFilteredCatalogItems([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getFilteredCatalogItems", new object[] {
                        id});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlArray(IsNullable=true)]
        public string[] getSelectedCatalogItems([XmlArray(IsNullable=true)] string[] ids) {
            object[] results = this.Invoke("getSelectedCatalogItems", new object[] {
                        ids});
            return ((string[])(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getFloorEquipment([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getFloorEquipment", new object[] {
                        id});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getRackEquipment([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getRackEquipment", new object[] {
                        id});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getBlade([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getBlade", new object[] {
                        id});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getDevice([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getDevice", new object[] {
                        id});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getParentRoom([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getParentRoom", new object[] {
                        id});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getParentFloorEquipment([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getParentFloorEquipment", new object[] {
                        id});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getParentBladeEnclosure([XmlElement(IsNullable=true)] string id) {
            object[] results = this.Invoke("getParentBladeEnclosure", new object[] {
                        id});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getRackEquipmentByBarcode([XmlElement(IsNullable=true)] string barcode) {
            object[] results = this.Invoke("getRackEquipmentByBarcode", new object[] {
                        barcode});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getFloorEquipmentByBarcode([XmlElement(IsNullable=true)] string barcode) {
            object[] results = this.Invoke("getFloorEquipmentByBarcode", new object[] {
                        barcode});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string getBladeByBarcode([XmlElement(IsNullable=true)] string barcode) {
            object[] results = this.Invoke("getBladeByBarcode", new object[] {
                        barcode});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void updateFloorEquipment([XmlElement(IsNullable=true)] string id, [XmlElement(IsNullable=true)] string label, [XmlElement(IsNullable=true)] string barcode) {
            this.Invoke("updateFloorEquipment", new object[] {
                        id,
                        label,
                        barcode});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void updateRackEquipment([XmlElement(IsNullable=true)] string id, [XmlElement(IsNullable=true)] string label, [XmlElement(IsNullable=true)] string barcode, [XmlElement(IsNullable=true)] string powerRedundancy, [XmlElement(IsNullable=true)] Nullable<int> uHeight) {
            this.Invoke("updateRackEquipment", new object[] {
                        id,
                        label,
                        barcode,
                        powerRedundancy,
                        uHeight});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void updateBlade([XmlElement(IsNullable=true)] string id, [XmlElement(IsNullable=true)] string label, [XmlElement(IsNullable=true)] string barcode) {
            this.Invoke("updateBlade", new object[] {
                        id,
                        label,
                        barcode});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteRackEquipment([XmlElement(IsNullable=true)] string id) {
            this.Invoke("deleteRackEquipment", new object[] {
                        id});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteBlade([XmlElement(IsNullable=true)] string id) {
            this.Invoke("deleteBlade", new object[] {
                        id});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void moveRackEquipment([XmlElement(IsNullable=true)] string id, [XmlElement(IsNullable=true)] string destinationId, [XmlElement(IsNullable=true)] string rackMountPosition, int bottomU) {
            this.Invoke("moveRackEquipment", new object[] {
                        id,
                        destinationId,
                        rackMountPosition,
                        bottomU});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void moveBlade([XmlElement(IsNullable=true)] string id, [XmlElement(IsNullable=true)] string destinationId, [XmlElement(IsNullable=true)] string slot, int bay) {
            this.Invoke("moveBlade", new object[] {
                        id,
                        destinationId,
                        slot,
                        bay});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void addCustomProperties([XmlElement(IsNullable=true)] string id, [XmlArray(IsNullable=true)] string[][] properties) {
            this.Invoke("addCustomProperties", new object[] {
                        id,
                        properties});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void deleteCustomProperties([XmlElement(IsNullable=true)] string id, [XmlArray(IsNullable=true)] string[] names) {
            this.Invoke("deleteCustomProperties", new object[] {
                        id,
                        names});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void addKeywordRelation([XmlElement(IsNullable=true)] string equipmentId, [XmlElement(IsNullable=true)] string keywordId) {
            this.Invoke("addKeywordRelation", new object[] {
                        equipmentId,
                        keywordId});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void removeKeywordRelation([XmlElement(IsNullable=true)] string equipmentId, [XmlElement(IsNullable=true)] string keywordId) {
            this.Invoke("removeKeywordRelation", new object[] {
                        equipmentId,
                        keywordId});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void disconnectRackEquipmentPowerCable([XmlElement(IsNullable=true)] string cableId) {
            this.Invoke("disconnectRackEquipmentPowerCable", new object[] {
                        cableId});
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string addRackEquipment([XmlElement(IsNullable=true)] string catalogItemId, [XmlElement(IsNullable=true)] string destinationId, [XmlElement(IsNullable=true)] string rackMountPosition, int bottomU) {
            object[] results = this.Invoke("addRackEquipment", new object[] {
                        catalogItemId,
                        destinationId,
                        rackMountPosition,
                        bottomU});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string addBlade([XmlElement(IsNullable=true)] string catalogItemId, [XmlElement(IsNullable=true)] string destinationId, [XmlElement(IsNullable=true)] string slot, int bay) {
            object[] results = this.Invoke("addBlade", new object[] {
                        catalogItemId,
                        destinationId,
                        slot,
                        bay});
            return ((string)(results[0]));
        }
        
        [SoapDocumentMethod("", RequestNamespace="http://services.daldara.com/CoreEditorService", ResponseNamespace="http://services.daldara.com/CoreEditorService", Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable=true)]
        public string connectRackEquipmentPowerCable([XmlElement(IsNullable=true)] string distributorId, [XmlElement(IsNullable=true)] string consumerId, [XmlElement(IsNullable=true)] string powerPhase) {
            object[] results = this.Invoke("connectRackEquipmentPowerCable", new object[] {
                        distributorId,
                        consumerId,
                        powerPhase});
            return ((string)(results[0]));
        }
    }
}
