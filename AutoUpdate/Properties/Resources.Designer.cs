namespace AutoUpdate.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AutoUpdate.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string deviceTypeAnalyzer
        {
            get
            {
                return ResourceManager.GetString("deviceTypeAnalyzer", resourceCulture);
            }
        }

        internal static string deviceTypeBleServer
        {
            get
            {
                return ResourceManager.GetString("deviceTypeBleServer", resourceCulture);
            }
        }

        internal static string deviceTypeController
        {
            get
            {
                return ResourceManager.GetString("deviceTypeController", resourceCulture);
            }
        }

        internal static string deviceTypeDrone
        {
            get
            {
                return ResourceManager.GetString("deviceTypeDrone", resourceCulture);
            }
        }

        internal static string deviceTypeMonitor
        {
            get
            {
                return ResourceManager.GetString("deviceTypeMonitor", resourceCulture);
            }
        }

        internal static string deviceTypeTester
        {
            get
            {
                return ResourceManager.GetString("deviceTypeTester", resourceCulture);
            }
        }

        internal static string deviceTypeUnknownDevice
        {
            get
            {
                return ResourceManager.GetString("deviceTypeUnknownDevice", resourceCulture);
            }
        }

        internal static string errorNoFirmwareForTargetDevice
        {
            get
            {
                return ResourceManager.GetString("errorNoFirmwareForTargetDevice", resourceCulture);
            }
        }

        internal static string messageCannotBeUpdated
        {
            get
            {
                return ResourceManager.GetString("messageCannotBeUpdated", resourceCulture);
            }
        }

        internal static string messageCanNotUpdateWithUnknownError
        {
            get
            {
                return ResourceManager.GetString("messageCanNotUpdateWithUnknownError", resourceCulture);
            }
        }

        internal static string messageCaution
        {
            get
            {
                return ResourceManager.GetString("messageCaution", resourceCulture);
            }
        }

        internal static string messageCreateFolder
        {
            get
            {
                return ResourceManager.GetString("messageCreateFolder", resourceCulture);
            }
        }

        internal static string messageFirmwareIsUpToDate
        {
            get
            {
                return ResourceManager.GetString("messageFirmwareIsUpToDate", resourceCulture);
            }
        }

        internal static string messageReconnectWithBootloaderMode
        {
            get
            {
                return ResourceManager.GetString("messageReconnectWithBootloaderMode", resourceCulture);
            }
        }

        internal static string messageSequenceCheckingTheFirmwareInformationOfTargetDevice
        {
            get
            {
                return ResourceManager.GetString("messageSequenceCheckingTheFirmwareInformationOfTargetDevice", resourceCulture);
            }
        }

        internal static string messageSequenceFirmwareUpdateInProgress
        {
            get
            {
                return ResourceManager.GetString("messageSequenceFirmwareUpdateInProgress", resourceCulture);
            }
        }

        internal static string messageSequenceNoFirmware
        {
            get
            {
                return ResourceManager.GetString("messageSequenceNoFirmware", resourceCulture);
            }
        }

        internal static string messageSequenceWaitingForNewDevice
        {
            get
            {
                return ResourceManager.GetString("messageSequenceWaitingForNewDevice", resourceCulture);
            }
        }

        internal static string messageUnregisteredDevice
        {
            get
            {
                return ResourceManager.GetString("messageUnregisteredDevice", resourceCulture);
            }
        }

        internal static string messageUpdateComplete
        {
            get
            {
                return ResourceManager.GetString("messageUpdateComplete", resourceCulture);
            }
        }

        internal static string messageUpdateFailed
        {
            get
            {
                return ResourceManager.GetString("messageUpdateFailed", resourceCulture);
            }
        }
    }
}
