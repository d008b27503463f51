/*
 * Receipt layout settings and store text used for printing. ReceiptProperties is an observable
 * object, so any bound view is notified when a font, size, flag or width changes, and its
 * constructor picks defaults for either narrow paper or letter-size pages. ReceiptExtraInfo copies
 * the store name, address, header and footer notes from the global current settings once, when it
 * is constructed. It must therefore be created only after those settings are loaded, and later
 * changes to the settings are not reflected in an existing instance.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using POSBusiness.Helpers;
using System;

namespace POS.Shared.Helpers
{
    public partial class ReceiptProperties : ObservableObject
    {
        //store
        [ObservableProperty]
        public int storeNameFontSize;

        [ObservableProperty]
        public string itemFontFamily;

        [ObservableProperty]
        public string optionsFontFamily;

        [ObservableProperty]
        public int itemFontSize;

        [ObservableProperty]
        public int optionsFontSize;

        [ObservableProperty]
        public int ticketNumberFontSize;

        [ObservableProperty]
        public int tableFontSize;

        [ObservableProperty]
        public int orderNumberFontSize;

        [ObservableProperty]
        public bool itemFontBold;

        [ObservableProperty]
        public bool itemFontItalic;

        [ObservableProperty]
        public bool optionsFontBold;

        [ObservableProperty]
        public bool optionsFontItalic;

        [ObservableProperty]
        public bool printTicketNumber;

        [ObservableProperty]
        public bool printStationNumber;

        [ObservableProperty]
        public bool printEmployeeName;

        [ObservableProperty]
        public bool printOrderNumber;

        [ObservableProperty]
        public bool printCustomerInfo;

        [ObservableProperty]
        public bool printBarcode;

        [ObservableProperty]
        public int notesFontSize;

        [ObservableProperty]
        public int paperWidth;

        /// <summary>
        /// isLetterSize raises the store name size (18 vs 16), the item size (14 vs 12) and the
        /// paper width (768 vs 260). OrderNumberFontSize, NotesFontSize and every print flag except
        /// PrintBarcode are never set here, so they keep 0 or false.
        /// </summary>
        public ReceiptProperties(bool isLetterSize = false)
        {
            StoreNameFontSize = isLetterSize ? 18 : 16;
            TicketNumberFontSize = 22;
            TableFontSize = 12;
            ItemFontFamily = "Arial";
            ItemFontSize = isLetterSize? 14 : 12;
            ItemFontBold = false;
            ItemFontItalic = false;

            OptionsFontFamily = "Arial";
            OptionsFontSize = 12;
            OptionsFontBold = false;
            // Options are the only text that is italic by default, while item text starts neither
            // bold nor italic.
            OptionsFontItalic = true;
            PrintBarcode = false;
            PaperWidth = isLetterSize? 768 : 260;

        }
    }

    public class ReceiptExtraInfo
    {
        public string StoreName { get; set; }
        public string StoreFullAddress { get; set; }
        public string ReceiptHeader { get; set; }
        public string FootNote1 { get; set; }
        public string FootNote2 { get; set; }

        public ReceiptExtraInfo()
        {
            StoreName = POSUtils.CurrentSettings!.Store.StoreName;
            // The suffix is built only when a state is present, so a postal code without a state
            // is dropped. For example, state "ST" and code "00000" give ", ST 00000", and an empty
            // state gives "".
            var state = (!String.IsNullOrEmpty(POSUtils.CurrentSettings.Store.State)) ? ", " + POSUtils.CurrentSettings.Store.State + " " + POSUtils.CurrentSettings.Store.PostalCode : "";
            // The phone number is added on its own line only when it is present, so a missing
            // phone leaves no trailing newline.
            var phoneNumber = (!String.IsNullOrEmpty(POSUtils.CurrentSettings.Store.PhoneNumber)) ? Environment.NewLine + POSUtils.CurrentSettings.Store.PhoneNumber : "";
            // The result is the street address, a newline, then the city followed by the optional
            // state suffix and phone line. For example, this gives "Street", then "City, ST
            // 00000", then "phone".
            StoreFullAddress = $"{POSUtils.CurrentSettings.Store.StoreAddress}{Environment.NewLine}{POSUtils.CurrentSettings.Store.City}{state}{phoneNumber}";
            
            // The header and both footer notes are copied from system-wide settings without any
            // check for null or empty values.
            ReceiptHeader = POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptHeaderNote;
            FootNote1 = POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptFooterNote1;
            FootNote2 = POSUtils.CurrentSettings.Store.SystemWideSettings.ReceiptFooterNote2;
            
        }
    }
}
