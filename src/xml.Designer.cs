#pragma warning disable 1591

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class Configuration {
    
    private object[] itemsField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Arrhenius", typeof(ConfigurationArrhenius), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlElementAttribute("Bins", typeof(ConfigurationBins), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlElementAttribute("GeneralConf", typeof(ConfigurationGeneralConf), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlElementAttribute("MeanKinetics", typeof(ConfigurationMeanKinetics), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ConfigurationArrhenius {
    
    private string shelfQ10Field;
    
    private string shelfRefTimeField;
    
    private string shelfThresholdField;
    
    private bool enableArrheniusField;
    
    private bool enableArrheniusFieldSpecified;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ShelfQ10 {
        get {
            return this.shelfQ10Field;
        }
        set {
            this.shelfQ10Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ShelfRefTime {
        get {
            return this.shelfRefTimeField;
        }
        set {
            this.shelfRefTimeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ShelfThreshold {
        get {
            return this.shelfThresholdField;
        }
        set {
            this.shelfThresholdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool EnableArrhenius {
        get {
            return this.enableArrheniusField;
        }
        set {
            this.enableArrheniusField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnableArrheniusSpecified {
        get {
            return this.enableArrheniusFieldSpecified;
        }
        set {
            this.enableArrheniusFieldSpecified = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ConfigurationBins {
    
    private ConfigurationBinsBin[] binField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Bin", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public ConfigurationBinsBin[] Bin {
        get {
            return this.binField;
        }
        set {
            this.binField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ConfigurationBinsBin {
    
    private string highLimitField;
    
    private bool enabledField;
    
    private bool enabledFieldSpecified;
    
    private string thresholdField;
    
    private bool alarmField;
    
    private bool alarmFieldSpecified;
    
    private bool storeSampleField;
    
    private bool storeSampleFieldSpecified;
    
    private string samplingIntervalField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string HighLimit {
        get {
            return this.highLimitField;
        }
        set {
            this.highLimitField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool Enabled {
        get {
            return this.enabledField;
        }
        set {
            this.enabledField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnabledSpecified {
        get {
            return this.enabledFieldSpecified;
        }
        set {
            this.enabledFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Threshold {
        get {
            return this.thresholdField;
        }
        set {
            this.thresholdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool Alarm {
        get {
            return this.alarmField;
        }
        set {
            this.alarmField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AlarmSpecified {
        get {
            return this.alarmFieldSpecified;
        }
        set {
            this.alarmFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool StoreSample {
        get {
            return this.storeSampleField;
        }
        set {
            this.storeSampleField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool StoreSampleSpecified {
        get {
            return this.storeSampleFieldSpecified;
        }
        set {
            this.storeSampleFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string SamplingInterval {
        get {
            return this.samplingIntervalField;
        }
        set {
            this.samplingIntervalField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ConfigurationGeneralConf {
    
    private bool enableStartStopButtonField;
    
    private bool enableStartStopButtonFieldSpecified;
    
    private bool stopDisableField;
    
    private bool powerEnableField;
    
    private string eTAField;
    
    private string startDelayField;
    
    private bool startDelayEnableField;
    
    private string rFSensitivityField;
    
    private bool storeSampleTimeField;
    
    private bool storeSampleTimeFieldSpecified;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool EnableStartStopButton {
        get {
            return this.enableStartStopButtonField;
        }
        set {
            this.enableStartStopButtonField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnableStartStopButtonSpecified {
        get {
            return this.enableStartStopButtonFieldSpecified;
        }
        set {
            this.enableStartStopButtonFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool StopDisable {
        get {
            return this.stopDisableField;
        }
        set {
            this.stopDisableField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool PowerEnable {
        get {
            return this.powerEnableField;
        }
        set {
            this.powerEnableField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ETA {
        get {
            return this.eTAField;
        }
        set {
            this.eTAField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string StartDelay {
        get {
            return this.startDelayField;
        }
        set {
            this.startDelayField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool StartDelayEnable {
        get {
            return this.startDelayEnableField;
        }
        set {
            this.startDelayEnableField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string RFSensitivity {
        get {
            return this.rFSensitivityField;
        }
        set {
            this.rFSensitivityField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool StoreSampleTime {
        get {
            return this.storeSampleTimeField;
        }
        set {
            this.storeSampleTimeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool StoreSampleTimeSpecified {
        get {
            return this.storeSampleTimeFieldSpecified;
        }
        set {
            this.storeSampleTimeFieldSpecified = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class ConfigurationMeanKinetics {
    
    private string energyActivationField;
    
    private string mKTThresholdField;
    
    private bool enableMKTField;
    
    private bool enableMKTFieldSpecified;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string EnergyActivation {
        get {
            return this.energyActivationField;
        }
        set {
            this.energyActivationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string MKTThreshold {
        get {
            return this.mKTThresholdField;
        }
        set {
            this.mKTThresholdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public bool EnableMKT {
        get {
            return this.enableMKTField;
        }
        set {
            this.enableMKTField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnableMKTSpecified {
        get {
            return this.enableMKTFieldSpecified;
        }
        set {
            this.enableMKTFieldSpecified = value;
        }
    }
}
#pragma warning restore 1591
