namespace GoldMind.GoldPriceWebService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Currency", Namespace="http://schemas.datacontract.org/2004/07/GoldPriceWebServiceLibrary")]
    public enum Currency : int {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AUD = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BRL = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CAD = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CHF = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CNY = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EURO = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GBP = 6,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HKD = 7,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        INR = 8,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        JPY = 9,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MXN = 10,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RUB = 11,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USD = 12,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZAR = 13,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="GoldPriceWebService.IGoldPriceWebService")]
    public interface IGoldPriceWebService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGoldPriceWebService/GetLiveGoldPrice", ReplyAction="http://tempuri.org/IGoldPriceWebService/GetLiveGoldPriceResponse")]
        System.IAsyncResult BeginGetLiveGoldPrice(System.AsyncCallback callback, object asyncState);
        
        LiveGoldPriceData EndGetLiveGoldPrice(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IGoldPriceWebService/GetGoldPrice", ReplyAction="http://tempuri.org/IGoldPriceWebService/GetGoldPriceResponse")]
        System.IAsyncResult BeginGetGoldPrice(Currency cur, System.AsyncCallback callback, object asyncState);
        
        GoldPriceData EndGetGoldPrice(System.IAsyncResult result);
    }
}
