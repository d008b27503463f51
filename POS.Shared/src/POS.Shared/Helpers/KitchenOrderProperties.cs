/*
 * Holds the layout settings for a printed kitchen order ticket: font families, sizes and
 * bold/italic flags for items and options, the font sizes of the header fields, which header
 * fields to print, and the paper width. Each private field marked [ObservableProperty] gets a
 * generated public property with a capitalised name, such as ItemFontSize, that raises change
 * notifications. Bound views therefore update whenever a setting changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace POS.Shared.Helpers
{
    public partial class KitchenOrderProperties : ObservableObject
    {
        [ObservableProperty]
        private string itemFontFamily;

        [ObservableProperty]private string optionsFontFamily;

        [ObservableProperty] private int itemFontSize;
        [ObservableProperty]private int optionsFontSize;
        [ObservableProperty]private int ticketNumberFontSize;
        [ObservableProperty]private int dateFontSize;
        [ObservableProperty]private int tableFontSize;
        [ObservableProperty]private int employeeNameFontSize;
        [ObservableProperty]private int orderNumberFontSize;

        [ObservableProperty]
        private bool itemFontBold;
        [ObservableProperty]
        private bool itemFontItalic;
        [ObservableProperty]
        private bool optionsFontBold;
        [ObservableProperty]
        private bool optionsFontItalic;

        [ObservableProperty]
        private bool printTicketNumber;
        [ObservableProperty]
        private bool printDate;
        [ObservableProperty]
        private bool printStationNumber;
        [ObservableProperty]
        private bool printEmployeeName;
        [ObservableProperty]
        private bool printOrderNumber;
        [ObservableProperty]
        private bool printCustomerInfo;

        [ObservableProperty] 
        private int notesFontSize;

        [ObservableProperty]
        private int paperWidth;
        /// <summary>
        /// Defaults go through the generated properties rather than the fields, so the constructor
        /// follows the same setter path as later edits.
        /// </summary>
        public KitchenOrderProperties()
        {
            ItemFontFamily = "Arial";   // default
            OptionsFontFamily = "Arial";

            ItemFontSize = 18;
            OptionsFontSize = 16;
            TicketNumberFontSize = 20;
            DateFontSize = 16;
            TableFontSize = 20;
            EmployeeNameFontSize = 16;
            OrderNumberFontSize = 16;
            NotesFontSize = 18; 


            // By default item lines print bold and upright, while option lines print italic and
            // not bold.
            ItemFontBold = true;
            ItemFontItalic = false;
            OptionsFontBold = false;
            OptionsFontItalic = true;

            // All six print flags start true, so every header field prints until it is switched
            // off.
            PrintTicketNumber = true;
            PrintDate = true;
            PrintStationNumber = true;
            PrintEmployeeName = true;
            PrintOrderNumber = true;
            PrintCustomerInfo = true;

            PaperWidth = 280;
        }

    }

}
