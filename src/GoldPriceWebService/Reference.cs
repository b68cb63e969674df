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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GoldPriceData", Namespace="http://schemas.datacontract.org/2004/07/GoldPriceWebServiceLibrary")]
    public partial class GoldPriceData : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GoldMind.GoldPriceWebService.Currency Currency { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencyName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencySymbol { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ExchangeRateChange { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ExchangeRateChangeProcent { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ExchangeRateCurrent { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float ExchangeRateLastClose { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float GoldPriceChange { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float GoldPriceChangeProcent { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float GoldPriceGram { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float GoldPriceOzCurrent { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float GoldPriceOzLastClose { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdate { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LiveGoldPriceData", Namespace="http://schemas.datacontract.org/2004/07/GoldPriceWebServiceLibrary")]
    public partial class LiveGoldPriceData : object {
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetGoldPriceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetGoldPriceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GoldMind.GoldPriceWebService.GoldPriceData Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((GoldMind.GoldPriceWebService.GoldPriceData)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GoldPriceWebServiceClient : System.ServiceModel.ClientBase<GoldMind.GoldPriceWebService.IGoldPriceWebService>, GoldMind.GoldPriceWebService.IGoldPriceWebService {
        
        private BeginOperationDelegate onBeginGetGoldPriceDelegate;
        
        private EndOperationDelegate onEndGetGoldPriceDelegate;
        
        private System.Threading.SendOrPostCallback onGetGoldPriceCompletedDelegate;
        
        /// <summary>
        /// Takes its endpoint from ServiceReferences.ClientConfig beside the assembly, which the WCF
        /// package does not read.
        /// </summary>
        public GoldPriceWebServiceClient() : 
                base(new System.ServiceModel.BasicHttpBinding(), GetDefaultEndpointAddress()) {
        }
        
        public event System.EventHandler<GetGoldPriceCompletedEventArgs> GetGoldPriceCompleted;
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            string config = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(GoldPriceWebServiceClient).Assembly.Location), "ServiceReferences.ClientConfig");
            foreach (System.Xml.Linq.XElement endpoint in System.Xml.Linq.XDocument.Load(config).Descendants("endpoint")) {
                if (((string)(endpoint.Attribute("contract"))) == "GoldPriceWebService.IGoldPriceWebService") {
                    return new System.ServiceModel.EndpointAddress((string)(endpoint.Attribute("address")));
                }
            }
            throw new System.InvalidOperationException("ServiceReferences.ClientConfig has no endpoint for GoldPriceWebService.IGoldPriceWebService.");
        }
        
        System.IAsyncResult GoldMind.GoldPriceWebService.IGoldPriceWebService.BeginGetLiveGoldPrice(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLiveGoldPrice(callback, asyncState);
        }
        
        GoldMind.GoldPriceWebService.LiveGoldPriceData GoldMind.GoldPriceWebService.IGoldPriceWebService.EndGetLiveGoldPrice(System.IAsyncResult result) {
            return base.Channel.EndGetLiveGoldPrice(result);
        }
        
        System.IAsyncResult GoldMind.GoldPriceWebService.IGoldPriceWebService.BeginGetGoldPrice(GoldMind.GoldPriceWebService.Currency cur, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGoldPrice(cur, callback, asyncState);
        }
        
        GoldMind.GoldPriceWebService.GoldPriceData GoldMind.GoldPriceWebService.IGoldPriceWebService.EndGetGoldPrice(System.IAsyncResult result) {
            return base.Channel.EndGetGoldPrice(result);
        }
        
        private System.IAsyncResult OnBeginGetGoldPrice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GoldMind.GoldPriceWebService.Currency cur = ((GoldMind.GoldPriceWebService.Currency)(inValues[0]));
            return ((GoldMind.GoldPriceWebService.IGoldPriceWebService)(this)).BeginGetGoldPrice(cur, callback, asyncState);
        }
        
        private object[] OnEndGetGoldPrice(System.IAsyncResult result) {
            GoldMind.GoldPriceWebService.GoldPriceData retVal = ((GoldMind.GoldPriceWebService.IGoldPriceWebService)(this)).EndGetGoldPrice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGoldPriceCompleted(object state) {
            if ((this.GetGoldPriceCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetGoldPriceCompleted(this, new GetGoldPriceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGoldPriceAsync(GoldMind.GoldPriceWebService.Currency cur) {
            this.GetGoldPriceAsync(cur, null);
        }
        
        public void GetGoldPriceAsync(GoldMind.GoldPriceWebService.Currency cur, object userState) {
            if ((this.onBeginGetGoldPriceDelegate == null)) {
                this.onBeginGetGoldPriceDelegate = new BeginOperationDelegate(this.OnBeginGetGoldPrice);
            }
            if ((this.onEndGetGoldPriceDelegate == null)) {
                this.onEndGetGoldPriceDelegate = new EndOperationDelegate(this.OnEndGetGoldPrice);
            }
            if ((this.onGetGoldPriceCompletedDelegate == null)) {
                this.onGetGoldPriceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGoldPriceCompleted);
            }
            base.InvokeAsync(this.onBeginGetGoldPriceDelegate, new object[] {
                        cur}, this.onEndGetGoldPriceDelegate, this.onGetGoldPriceCompletedDelegate, userState);
        }
    }
}
