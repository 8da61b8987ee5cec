/*
 * Drives a two-page subscription dialog: on load it fills a list of subscription quantity entries
 * from RegSys4, where each entry is an ID paired by index with a feature name. Each action handler
 * records what to change. Cancelling or buying fills _itemsToRemove, reactivating fills
 * _itemsToReactivate, and entering a count sets _newAmount. Each of these handlers then fetches
 * XML prices for the current total and the changed total and switches to the confirmation page.
 * The confirm handler acts on the recorded state, so one of those handlers must run before it.
 * Open and create requests go through the optional EMApplicationAssembly and close the dialog with
 * true.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Xml;
using Ralbevel.ApplicationAssembly;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys4;
using Ralbevel.ThemeUtils;
using Form = System.Windows.Forms;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Interaktionslogik für EMSubscriptionDialog.xaml
    /// </summary>
    public partial class EMSubscriptionDialog : Window
    {
        /// <summary>
        /// Set only by the IntPtr constructor. When it is non-null, every error dialog below is
        /// owned by its native owner handle instead of this.Owner, which stays null in that case.
        /// </summary>
        private WindowInteropHelper _wih;
        /// <summary>
        /// Optional application object. btnBuySubscription_Click uses it to reach RegSys4 through
        /// GetRegSys4, and the create and open handlers use it to start project actions. It is null
        /// when the caller passes no assembly.
        /// </summary>
        private EMApplicationAssembly _parent;
        private EMREGSYSMODEL _emRegSys;

        /// <summary>
        /// Entry IDs split from GetSubscriptionQuantityNumbers on "###". Index i pairs with
        /// _subscriptionFeatures[i]. It stays null when the call returns nothing, and then
        /// Window_Loaded adds no list items.
        /// </summary>
        private List<String> _subscriptionIds;
        /// <summary>
        /// Feature names split from GetSubscriptionQuantityFeatures on "###", in the same order as
        /// _subscriptionIds.
        /// </summary>
        private List<String> _subscriptionFeatures;
        /// <summary>
        /// IDs to remove when the user confirms. btnBuySubscription_Click fills it from the
        /// selected items, and btnCancelFeature_Click clears it and stores one ID. The confirm
        /// handler checks it before reactivation and addition, so a non-empty list makes removal
        /// win.
        /// </summary>
        private List<string> _itemsToRemove;
        private List<string> _itemsToAdd;
        /// <summary>
        /// IDs to reactivate. btnReactivateFeature_Click appends to it on each click without
        /// clearing it, so the priced change grows by one per click. The confirm handler sends only
        /// the first ID.
        /// </summary>
        private List<string> _itemsToReactivate;
        private int _lastAmount;
        /// <summary>
        /// Number of entries to add, taken from textBoxCountFeatures in btnCreateFeatures_Click.
        /// The confirm handler adds it only when it is above zero and no removal or reactivation is
        /// pending.
        /// </summary>
        private int _newAmount;



        /// <summary>
        /// Entry point for hosting from a native window handle. It chains to the Window constructor
        /// with a null owner and then attaches the Win32 owner through WindowInteropHelper.
        /// demodays, trialdays and the model are passed through unchanged.
        /// </summary>
        public EMSubscriptionDialog(IntPtr owner, int demodays, int trialdays, EMREGSYSMODEL emRegSysModel, EMApplicationAssembly appAssembly = null) : this((Window)null, demodays, trialdays, emRegSysModel, appAssembly)
        {
            // A WPF Window can only take another Window as Owner. The interop helper instead sets
            // the native owner handle, so the dialog stays tied to that window.
            this._wih = new WindowInteropHelper(this);
            this._wih.Owner = owner;
        }

        /// <summary>
        /// Builds the dialog on its overview page. The confirmation page is hidden and its checkbox
        /// and text start in neutral black. The removal, reactivation and addition lists are
        /// created empty.
        /// </summary>
        public EMSubscriptionDialog(Window owner, int demodays, int trialdays, EMREGSYSMODEL emRegSysModel, EMApplicationAssembly appAssembly = null)
        {
            // InitializeComponent must run first, because every named element used below (grids,
            // checkbox, header, image) is created by it.
            InitializeComponent();
            // IMPORTANT: MergeResources for Theming!
            this.Resources.MergeThemeFromApplication();

            // Owner may be null, as it is when the IntPtr constructor chains here.
            // Window_Minimized and the error dialogs check for that.
            Owner = owner;
            this._emRegSys = emRegSysModel;
            this._parent = appAssembly;

            // The two grids act as two pages: the overview with the list and the action buttons,
            // and the confirmation with prices and a checkbox. Each pricing handler swaps them
            // once its prices are ready.
            this.gridSubscriptionOverview.Visibility = Visibility.Visible;
            this.gridSubscriptionConfirmation.Visibility = Visibility.Collapsed;
            // Black is the neutral state. btnConfirmBuySubscription_Click turns both of these red
            // when the user confirms without ticking the box.
            this.chkBoxConfirmation.BorderBrush = Brushes.Black;
            this.txtConfirmation.Foreground = Brushes.Black;

            // header informations
            this.ucHeader.txtHeaderInformation.Text = TranslationManager.Instance.GetString("smdSubscriptionOverview");

            // 3. messagebox image
            MessageBoxImage.Visibility = Visibility.Visible;
            // Relative pack URI into this assembly's Resources folder. The image must be compiled
            // into the assembly as a resource, or loading it fails.
            MessageBoxImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/Ralbevel.ApplicationAssembly;component/Resources/EMInfo.png", UriKind.Relative));

            // inner Lists
            this._itemsToRemove = new List<string>();
            // All three lists are created here because the click handlers call Add, Clear and
            // Count on them without null checks.
            this._itemsToAdd = new List<string>();
            this._itemsToReactivate = new List<string>();

            // update the UI if the language has changed
            TranslationManager.Instance.LanguageChanged += Instance_LanguageChanged;
            // Called once directly, with null event args, so that the language handler also runs
            // for the language active at construction time, not only after later changes.
            Instance_LanguageChanged(this, null);
        }

        void Instance_LanguageChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lets the user move the window by dragging on it. DragMove requires the left mouse button
        /// to be down, which this event guarantees.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Minimizes the owner together with this dialog. When the dialog was opened through the
        /// IntPtr constructor, Owner is null and only this window is minimized.
        /// </summary>
        private void Window_Minimized(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
            if (this.Owner != null)
            {
                this.Owner.WindowState = WindowState.Minimized;
            }
        }

        // Cancel
        private void Btn_cancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog. WPF throws
            // InvalidOperationException if the window was not shown modally, and the empty catch
            // swallows it so the click does nothing in that case.
            try
            {
                DialogResult = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same behaviour as Btn_cancel_Click, for a second cancel button. It closes with false and
        /// ignores the exception raised when the window is not modal.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialogResult = false;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Prices the removal of the entries selected in the list and shows the confirmation page.
        /// The new quantity is the current total minus the number of selected items. For example,
        /// with a total of 5 and two items selected, prices are fetched for 5 and 3, and the amount
        /// fields show 5 and 3.
        /// </summary>
        private void btnBuySubscription_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected the click is a no-op. The cursor is left alone and the page
            // does not change.
            if (this.listBoxFeatures.SelectedItems.Count == 0)
            {
                return;
            }
            // Each selected item's ToString result is stored as the ID to remove. The confirm
            // handler sends exactly these strings to RegSys4.
            for (int i = 0; i < this.listBoxFeatures.SelectedItems.Count; i++)
            {
                this._itemsToRemove.Add(this.listBoxFeatures.SelectedItems[i].ToString());
            }

            // OverrideCursor replaces the cursor across the whole application until it is set back
            // to null. The paths below reset it before showing a dialog or leaving normally.
            Mouse.OverrideCursor = Cursors.Wait;

            // 1. get subscriptionquantity price            
            double lastAmount = 0.0;
            // The XML strings start empty, so any failure that leaves them unset reaches the
            // emptiness check below.
            string qpLastAmountXML = "";
            string qpNewAmountXML = "";
            try
            {
                // The total comes back as a double and is truncated by the (int) casts below; for
                // example, 5.0 becomes 5. The result of GetSubscriptionQuantityAvailable is
                // discarded.
                lastAmount = this._parent.GetRegSys4().GetSubscriptionQuantityTotal();
                _ = this._parent.GetRegSys4().GetSubscriptionQuantityAvailable();
                 
                // The current price is requested for the total reported by a second
                // GetSubscriptionQuantityTotal call, not for the value held in lastAmount.
                qpLastAmountXML = this._parent.GetRegSys4().GetSubscriptionQuantityPrice(this._parent.GetRegSys4().GetSubscriptionQuantityTotal());
                // New quantity = truncated total minus selected count. With a total of 5 and 2
                // selected, the price for 3 is requested.
                qpNewAmountXML = this._parent.GetRegSys4().GetSubscriptionQuantityPrice(((int)lastAmount) - this.listBoxFeatures.SelectedItems.Count);
            }
            catch (RegSys4Exception ex)
            {
                // Only a missing internet connection gets its own message and an early return. Any
                // other RegSys4Exception is swallowed, the XML strings stay empty, and the check
                // below shows the generic failure message instead.
                if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                {
                    Mouse.OverrideCursor = null;
                    // _wih is non-null only for dialogs built from a native handle. In that case
                    // the message dialog is owned by that handle, otherwise by the WPF Owner.
                    if (this._wih == null)
                    {
                        EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    else
                    {
                        EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    return;
                }
            }
            Mouse.OverrideCursor = null;

            // If either price request produced no XML, a failure message is shown and the dialog
            // stays on the overview page with the prices untouched.
            if (qpLastAmountXML == null || qpLastAmountXML.Length == 0 ||
                qpNewAmountXML == null || qpNewAmountXML.Length == 0)
            {
                if (this._wih == null)
                {
                    EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                    d.ShowDialog();
                }
                else
                {
                    EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                    d.ShowDialog();
                }
                return;
            }

            
            // The total is kept as an int, truncated the same way as the amount fields below.
            this._lastAmount = (int)lastAmount;

            // The price XML for the current total is parsed. Only direct children of the root
            // element named price and vat are read, and other nodes are ignored.
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(qpLastAmountXML);
            xml.DocumentElement.SetAttribute("xml:space", "preserve");
            
            string sPriceLastAmount = null;
            string sVATLastAmount = null;
            // Walks the root's children. A later element with the same name overwrites an earlier
            // one. For example, a root holding price 10.00 and vat 1.90 yields "10.00" and "1.90".
            // A missing element leaves its string null.
            for (int i = 0; i < xml.DocumentElement.ChildNodes.Count; i++)
            {
                if (xml.DocumentElement.ChildNodes.Item(i).LocalName == "price")
                {
                    sPriceLastAmount = xml.DocumentElement.ChildNodes.Item(i).InnerText;
                }
                else if (xml.DocumentElement.ChildNodes.Item(i).LocalName == "vat")
                {
                    sVATLastAmount = xml.DocumentElement.ChildNodes.Item(i).InnerText;
                }
            }

            // A fresh document is used for the new-quantity XML, so values from the first parse
            // cannot leak into the second.
            xml = new XmlDocument();
            xml.LoadXml(qpNewAmountXML);
            xml.DocumentElement.SetAttribute("xml:space", "preserve");
            
            string sPriceNewAmount = null;
            string sVATNewAmount = null;
            // Same extraction as above, for the changed quantity.
            for (int i = 0; i < xml.DocumentElement.ChildNodes.Count; i++)
            {
                if (xml.DocumentElement.ChildNodes.Item(i).LocalName == "price")
                {
                    sPriceNewAmount = xml.DocumentElement.ChildNodes.Item(i).InnerText;
                }
                else if (xml.DocumentElement.ChildNodes.Item(i).LocalName == "vat")
                {
                    sVATNewAmount = xml.DocumentElement.ChildNodes.Item(i).InnerText;
                }
            }

            // The amount fields show plain integers. The new amount is total minus selected count,
            // matching the quantity that was priced.
            this.textFieldLastAmount.Text = ((int)lastAmount).ToString();
            this.textFieldNewAmount.Text = (((int)lastAmount) - this.listBoxFeatures.SelectedItems.Count).ToString();
          
            // Prices arrive in invariant style and are parsed with en-US rules, so "." is the
            // decimal separator whatever the UI language is. Only the display uses the culture
            // chosen below.
            CultureInfo en = new System.Globalization.CultureInfo("en-US");
            CultureInfo fromAppService = TranslationManager.Instance.CurrentLanguage;
            // The display culture defaults to the UI language. If the service reports a currency
            // code, the first culture using that currency is used, so the separators fit the
            // currency.
            string currency = RegSys4.Instance.GetSubscriptionCurrency();
            if (currency != null && currency.Length > 0)
            {
                fromAppService = this.GetCultureForCurrency(currency);
            }

            // Convert.ToDecimal returns 0 for a null string, so a missing price or vat element is
            // shown as 0.00 rather than causing an error.
            decimal vatLastAmount = Convert.ToDecimal(sVATLastAmount, en.NumberFormat);
            decimal priceLastAmount = Convert.ToDecimal(sPriceLastAmount, en.NumberFormat);
            decimal vatNewAmount = Convert.ToDecimal(sVATNewAmount, en.NumberFormat);
            decimal priceNewAmount = Convert.ToDecimal(sPriceNewAmount, en.NumberFormat);
            // Sum = net price + VAT. For example, 10.00 + 1.90 gives 11.90.
            decimal sumLastAmount = priceLastAmount + vatLastAmount;
            decimal sumNewAmount = priceNewAmount + vatNewAmount;

            // "N2" gives two decimals with group separators from the chosen culture. For example,
            // 1234.5 shows as 1,234.50 under en-US and 1.234,50 under de-DE.
            this.textFieldLastVat.Text = vatLastAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldLastPrice.Text = priceLastAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldNewVat.Text = vatNewAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldNewPrice.Text = priceNewAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldLastSum.Text = sumLastAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldNewSum.Text = sumNewAmount.ToString("N2", fromAppService.NumberFormat);

            // Switches to the confirmation page. The actual change waits for
            // btnConfirmBuySubscription_Click.
            this.gridSubscriptionOverview.Visibility = Visibility.Collapsed;
            this.gridSubscriptionConfirmation.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Prices adding the number of entries typed into textBoxCountFeatures and shows the
        /// confirmation page. For example, with a total of 3 and an input of 2, prices are fetched
        /// for 3 and 5.
        /// </summary>
        private void btnCreateFeatures_Click(object sender, RoutedEventArgs e)
        {
            // An empty count box makes the click a no-op.
            if (this.textBoxCountFeatures.Text == null || this.textBoxCountFeatures.Text.Length == 0)
            {
                return;
            }

            // 1. convert input field in an integer
            int countItemsToAdd = Int32.Parse(this.textBoxCountFeatures.Text);

            // The count is stored before any network call. The confirm handler reads it later, and
            // adds entries only if it is above zero and nothing is queued for removal or
            // reactivation.
            this._newAmount = countItemsToAdd;

            // 4. create subscription quanitties to add and show confirmation dialog
            double lastAmount = 0;
            // The empty defaults make a swallowed, non-connection RegSys4Exception end in the
            // generic failure message below.
            string qpLastAmountXML = "";
            string qpNewAmountXML = "";

            // Wait cursor for the network calls. Each path below resets it to null.
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                // Goes straight to the RegSys4 singleton rather than through _parent, so this
                // handler also works when no application assembly was passed.
                lastAmount = RegSys4.Instance.GetSubscriptionQuantityTotal();
                _ = RegSys4.Instance.GetSubscriptionQuantityAvailable();

                qpLastAmountXML = RegSys4.Instance.GetSubscriptionQuantityPrice(RegSys4.Instance.GetSubscriptionQuantityTotal());
                // New quantity = truncated total + count. With a total of 3 and 2 typed, the price
                // for 5 is requested.
                qpNewAmountXML = RegSys4.Instance.GetSubscriptionQuantityPrice(((int)lastAmount) + countItemsToAdd);
            }
            catch (RegSys4Exception ex)
            {
                // As in the buy handler, only the missing-connection error shows its own message
                // and returns. Other RegSys4 errors fall through to the emptiness check.
                if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                {
                    Mouse.OverrideCursor = null;
                    if (this._wih == null)
                    {
                        EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    else
                    {
                        EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    return;
                }
            }

            // Here the total is stored before the emptiness check, so it is kept even when pricing
            // then fails.
            this._lastAmount = (int)lastAmount;
            
            Mouse.OverrideCursor = null;

            // If either price request returned no XML, a failure message is shown and the overview
            // page stays visible.
            if (qpLastAmountXML == null || qpLastAmountXML.Length == 0 ||
                qpNewAmountXML == null || qpNewAmountXML.Length == 0)
            {
                if (this._wih == null)
                {
                    EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                    d.ShowDialog();
                }
                else
                {
                    EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                    d.ShowDialog();
                }
                return;
            }

            // The same price and vat extraction as in btnBuySubscription_Click, first for the
            // current total.
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(qpLastAmountXML);
            xml.DocumentElement.SetAttribute("xml:space", "preserve");

            string sPriceLastAmount = null;
            string sVATLastAmount = null;
            for (int i = 0; i < xml.DocumentElement.ChildNodes.Count; i++)
            {
                if (xml.DocumentElement.ChildNodes.Item(i).LocalName == "price")
                {
                    sPriceLastAmount = xml.DocumentElement.ChildNodes.Item(i).InnerText;
                }
                else if (xml.DocumentElement.ChildNodes.Item(i).LocalName == "vat")
                {
                    sVATLastAmount = xml.DocumentElement.ChildNodes.Item(i).InnerText;
                }
            }

            // The second document holds the price for the increased quantity.
            xml = new XmlDocument();
            xml.LoadXml(qpNewAmountXML);
            xml.DocumentElement.SetAttribute("xml:space", "preserve");

            string sPriceNewAmount = null;
            string sVATNewAmount = null;
            for (int i = 0; i < xml.DocumentElement.ChildNodes.Count; i++)
            {
                if (xml.DocumentElement.ChildNodes.Item(i).LocalName == "price")
                {
                    sPriceNewAmount = xml.DocumentElement.ChildNodes.Item(i).InnerText;
                }
                else if (xml.DocumentElement.ChildNodes.Item(i).LocalName == "vat")
                {
                    sVATNewAmount = xml.DocumentElement.ChildNodes.Item(i).InnerText;
                }
            }

            this.textFieldLastAmount.Text = ((int)lastAmount).ToString();
            // The new amount shown is total + count, the same figure passed to
            // GetSubscriptionQuantityPrice above.
            this.textFieldNewAmount.Text = (((int)lastAmount) + countItemsToAdd).ToString();

            // Parsing uses en-US and display uses the currency's culture, exactly as in the
            // removal pricing.
            CultureInfo en = new System.Globalization.CultureInfo("en-US");
            CultureInfo fromAppService = TranslationManager.Instance.CurrentLanguage;
            string currency = RegSys4.Instance.GetSubscriptionCurrency();
            if (currency != null && currency.Length > 0)
            {
                fromAppService = this.GetCultureForCurrency(currency);
            }

            // A missing price or vat element gives a null string, which Convert.ToDecimal turns
            // into 0.
            decimal vatLastAmount = Convert.ToDecimal(sVATLastAmount, en.NumberFormat);
            decimal priceLastAmount = Convert.ToDecimal(sPriceLastAmount, en.NumberFormat);
            decimal vatNewAmount = Convert.ToDecimal(sVATNewAmount, en.NumberFormat);
            decimal priceNewAmount = Convert.ToDecimal(sPriceNewAmount, en.NumberFormat);
            decimal sumLastAmount = (priceLastAmount + vatLastAmount);
            decimal sumNewAmount = (priceNewAmount + vatNewAmount);

            this.textFieldLastVat.Text = vatLastAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldLastPrice.Text = priceLastAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldNewVat.Text = vatNewAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldNewPrice.Text = priceNewAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldLastSum.Text = sumLastAmount.ToString("N2", fromAppService.NumberFormat);
            this.textFieldNewSum.Text = sumNewAmount.ToString("N2", fromAppService.NumberFormat);

            // Switches to the confirmation page, where the user must tick the checkbox before the
            // addition runs.
            this.gridSubscriptionOverview.Visibility = Visibility.Collapsed;
            this.gridSubscriptionConfirmation.Visibility = Visibility.Visible;
        }

        // textbox only integer input
        private void textBoxCountFeatures_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Rejects any text that does not parse as an int. Typing "a", "." or a lone "-" is
            // blocked, while "7" passes, so typed input stays digits only.
            int input;
            if (!int.TryParse(e.Text, out input) || e.Text == "-")
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the pending change once the user has ticked the confirmation box. Exactly one
        /// branch runs, in the order removal, reactivation, addition, and the dialog then closes.
        /// </summary>
        private void btnConfirmBuySubscription_Click(object sender, RoutedEventArgs e)
        {
            // A null IsChecked, possible with a three-state checkbox, counts as unchecked. The
            // handler marks the box and its text red and keeps the confirmation page open.
            if (!this.chkBoxConfirmation.IsChecked.HasValue || !this.chkBoxConfirmation.IsChecked.Value)
            {
                this.chkBoxConfirmation.BorderBrush = Brushes.Red;
                this.txtConfirmation.Foreground = Brushes.Red;
                return;
            }

            // Wait cursor for the RegSys4 call. Each branch resets it before showing any message.
            Mouse.OverrideCursor = Cursors.Wait;

            // REMOVE
            if (this._itemsToRemove.Count > 0)
            {
                // The queued IDs are copied into an array because the RegSys4 batch call takes an
                // array.
                string[] array = this._itemsToRemove.ToArray();
                bool wasSubscriptionQuantityRemoved = false;
                try
                {
                    // One ID goes through the single-item call, and two or more go through the
                    // batch call.
                    if (array.Length == 1)
                    {
                        wasSubscriptionQuantityRemoved = RegSys4.Instance.RemoveSusbscriptionQuantity(array[0]);
                    }
                    else
                    {
                        wasSubscriptionQuantityRemoved = RegSys4.Instance.RemoveSusbscriptionQuantities(array);
                    }
                }
                catch (RegSys4Exception ex)
                {
                    // On a RegSys4Exception the flag stays false. A missing connection first shows
                    // the connection message, and then the failure message below follows as well.
                    // Other error codes show only the failure message.
                    Mouse.OverrideCursor = null;
                    if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                    {
                        if (this._wih == null)
                        {
                            EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                            d.ShowDialog();
                        }
                        else
                        {
                            EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                            d.ShowDialog();
                        }
                    }
                }

                Mouse.OverrideCursor = null;
                // A false result, whether returned or left by an exception, shows the failure
                // message and sets DialogResult to false.
                if (!wasSubscriptionQuantityRemoved)
                {
                    if (this._wih == null)
                    {
                        EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    else
                    {
                        EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    try
                    {
                        DialogResult = false;
                    }
                    catch
                    {
                    }
                }
            }
            else if (this._itemsToReactivate.Count > 0)
            {
                // Reactivation is chosen only when no removal is queued. Of the queued IDs, only
                // the first one is passed to RegSys4.
                string[] array = this._itemsToReactivate.ToArray();
                bool wasSubscriptionQuantityReactivated = false;
                try
                {
                    wasSubscriptionQuantityReactivated = RegSys4.Instance.ReactivateSubscriptionQuantity(array[0]);
                }
                catch (RegSys4Exception ex)
                {
                    // Error handling matches the removal branch. The connection message, if shown,
                    // is followed by the failure message because the flag stays false.
                    Mouse.OverrideCursor = null;
                    if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                    {
                        if (this._wih == null)
                        {
                            EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                            d.ShowDialog();
                        }
                        else
                        {
                            EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                            d.ShowDialog();
                        }
                    }
                }

                Mouse.OverrideCursor = null;
                if (!wasSubscriptionQuantityReactivated)
                {
                    if (this._wih == null)
                    {
                        EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    else
                    {
                        EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    try
                    {
                        DialogResult = false;
                    }
                    catch
                    {

                    }
                }
            }
            // ADD
            else if (this._newAmount > 0)
            {
                // Adds _newAmount entries in one call. This branch runs only when both the removal
                // and the reactivation lists are empty.
                bool wasSubscriptionQuantityAdded = RegSys4.Instance.AddSubscriptionQuantity(this._newAmount);
                if (!wasSubscriptionQuantityAdded)
                {
                    Mouse.OverrideCursor = null;

                    if (this._wih == null)
                    {
                        EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    else
                    {
                        EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    try
                    {
                        DialogResult = false;
                    }
                    catch
                    {
                    }
                }
            }
           
            // Covers the paths that did not reset the cursor in a branch, such as a successful
            // call.
            Mouse.OverrideCursor = null;

            try
            {
                // Closes the dialog with true. The catch swallows the exception WPF throws when
                // the window was not shown modally.
                DialogResult = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Fills the overview list when the window loads. It shows the subscription ID, fetches the
        /// "###"-separated ID and feature-name strings, and builds one list item per ID with
        /// buttons set by the entry's type and removal state.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Wait cursor while the subscription data is fetched.
            Mouse.OverrideCursor = Cursors.Wait;

            // The subscription ID is read outside the try block below.
            this.txtBlockSubscriptionID.Text = RegSys4.Instance.GetSubscriptionId();

            string features = "";
            string count = "";

            try
            {
                // Both strings are fetched before either is split, so a connection failure on the
                // first call leaves both empty.
                features = RegSys4.Instance.GetSubscriptionQuantityFeatures();
                count = RegSys4.Instance.GetSubscriptionQuantityNumbers();
            }
            catch (RegSys4Exception ex)
            {
                // A missing connection shows its message. Any RegSys4Exception leaves the strings
                // empty, which produces an empty list rather than closing the dialog.
                if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                {
                    Mouse.OverrideCursor = null;
                    if (this._wih == null)
                    {
                        EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                    else
                    {
                        EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                        d.ShowDialog();
                    }
                }
            }
            Mouse.OverrideCursor = null;

            if (features != null && features.Length > 0)
            {
                // RemoveEmptyEntries drops empty segments, so "Demo######X" splits into two names,
                // "Demo" and "X", not three.
                this._subscriptionFeatures = new List<string>(features.Split(new string[] { "###" }, StringSplitOptions.RemoveEmptyEntries));
            }

            if (count != null && count.Length > 0)
            {
                // The IDs are split the same way. Their positions must line up with the feature
                // names, because the loop below indexes both lists with the same i.
                this._subscriptionIds = new List<String>(count.Split(new string[] { "###" }, StringSplitOptions.RemoveEmptyEntries));
            }

            if (this._subscriptionIds != null)
            {
                // Each ID must parse as an int, and _subscriptionFeatures must hold at least as
                // many names as there are IDs.
                for (int i = 0; i < this._subscriptionIds.Count; i++)
                {
                    // The visibility flags set here are overwritten below depending on the entry's
                    // type and removal state.
                    ListBoxSubscriptionItem item = new ListBoxSubscriptionItem();
                    item.IsButtonReactivateVisible = true;
                    item.IsButtonCancelVisible = true;
                    item.ID = Int32.Parse(this._subscriptionIds[i]);

                    String featureName = this._subscriptionFeatures[i];
                    // The literal name "Demo" marks an entry without a project. It shows Create
                    // instead of Open and a translated label in gray. Any other name shows Open
                    // and the name itself in black.
                    if (featureName != null && featureName == "Demo")
                    {
                        item.IsButtonOpenVisible = false;
                        item.IsButtonCreateVisible = true;
                        item.Text = TranslationManager.Instance.Translate("sm_usage_demo").ToString();
                        item.TextColor = Brushes.Gray;
                    }
                    else
                    {
                        item.IsButtonOpenVisible = true;
                        item.IsButtonCreateVisible = false;
                        item.Text = featureName;
                        item.TextColor = Brushes.Black;

                    }

                    // An entry already removed keeps its label, with the end of its term added
                    // through the sm_usage_removed_feature format. The end date uses the short
                    // date pattern "d" of the UI language. Such an entry offers Reactivate instead
                    // of Cancel.
                    if (RegSys4.Instance.IsSubscriptionQuantityRemoved(item.ID.ToString()))
                    {
                        Nullable<DateTime> endDate = RegSys4.Instance.GetSubscriptionQuantityEndDate(item.ID.ToString());

                        item.IsButtonCancelVisible = false;
                        item.IsButtonReactivateVisible = true;
                        item.Text = item.Text + "; " + String.Format(TranslationManager.Instance.Translate("sm_usage_removed_feature").ToString(), endDate.Value.ToString("d", TranslationManager.Instance.CurrentLanguage.DateTimeFormat)) + ")";
                    }
                    else
                    {
                        // An entry that is not removed never offers Reactivate. It offers Cancel
                        // only when RegSys4 reports it as removable.
                        if (RegSys4.Instance.IsSubscriptionQuantityRemovable(item.ID.ToString()))
                        {
                            item.IsButtonCancelVisible = true;
                        }
                        else
                        {
                            item.IsButtonCancelVisible = false;
                        }

                        item.IsButtonReactivateVisible = false;
                    }

                    // Items are added in ID order. ElementId on each item is what the per-item
                    // buttons match against through their Uid.
                    this.listBoxFeatures.Items.Add(item);
                }
            }
        }

        private void listBoxFeatures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Decrements the count box but never takes it to zero. For example, 3 becomes 2 and 2
        /// becomes 1, but a value of 1 stays 1. An empty box is set to "0" without decrementing.
        /// </summary>
        private void btnCountFeaturesNumericDown_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxCountFeatures.Text == null || this.textBoxCountFeatures.Text.Length == 0)
            {
                this.textBoxCountFeatures.Text = "0";
                return;
            }

            // The box holds digits only because of textBoxCountFeatures_PreviewTextInput, so this
            // Parse sees a plain number.
            int amount = Int32.Parse(this.textBoxCountFeatures.Text);

            if (amount - 1 == 0)
            {
                return;
            }
            this.textBoxCountFeatures.Text = "" + --amount;

        }

        /// <summary>
        /// Increments the count box by one, so 4 becomes 5. An empty box is first set to "0",
        /// without incrementing on that click.
        /// </summary>
        private void btnCountFeaturesNumericUp_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxCountFeatures.Text == null || this.textBoxCountFeatures.Text.Length == 0)
            {
                this.textBoxCountFeatures.Text = "0";
                return;
            }

            int amount = Int32.Parse(this.textBoxCountFeatures.Text);
            this.textBoxCountFeatures.Text = "" + ++amount;

        }

        /// <summary>
        /// Handles the Create button inside a list item. The clicked button's Uid is matched
        /// against each item's ElementId, and the first match's ID is handed to the application
        /// assembly. The dialog then closes with true even if nothing matched or no assembly was
        /// passed.
        /// </summary>
        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            Button cmd = (Button)sender;
            for (int i = 0; i < this.listBoxFeatures.Items.Count; i++)
            {
                ListBoxSubscriptionItem item = (ListBoxSubscriptionItem)this.listBoxFeatures.Items[i];
                if (item != null)
                {
                    // Buttons in the item template carry their item's ElementId as Uid, which is
                    // the only link from the clicked button back to its entry.
                    if (item.ElementId.ToString() == cmd.Uid)
                    {
                        if (this._parent != null)
                        {
                            this._parent.ExecuteSubscriptionCreateProject(item.ID.ToString());
                        }
                        break;
                    }
                }
            }

            DialogResult = true;
        }

        /// <summary>
        /// Handles Open by the same Uid-to-ElementId match. It asks the application assembly to
        /// open the matching entry's project and closes with true. listBoxFeatures_MouseDoubleClick
        /// also calls it with a synthetic button.
        /// </summary>
        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            Button cmd = (Button)sender;
            Mouse.OverrideCursor = Cursors.Wait;
            for (int i = 0; i < this.listBoxFeatures.Items.Count; i++)
            {
                ListBoxSubscriptionItem item = (ListBoxSubscriptionItem)this.listBoxFeatures.Items[i];
                if (item != null)
                {
                    // The match also requires an assembly. Without one the loop finds nothing, and
                    // the dialog still closes with true.
                    if (item.ElementId.ToString() == cmd.Uid && this._parent != null)
                    {
                        this._parent.ExecuteSubscriptionOpenProject(item.ID.ToString());
                        break;
                    }
                }
            }

            Mouse.OverrideCursor = null;

            DialogResult = true;
        }

        /// <summary>
        /// Prices cancelling the single entry whose button was clicked. It clears the removal list,
        /// queues this one ID, and fetches prices for the total and the total minus one. For
        /// example, a total of 4 gives prices for 4 and 3.
        /// </summary>
        private void btnCancelFeature_Click(object sender, RoutedEventArgs e)
        {
            Button cmd = (Button)sender;
            this._itemsToRemove.Clear();

            for (int i = 0; i < this.listBoxFeatures.Items.Count; i++)
            {
                ListBoxSubscriptionItem item = (ListBoxSubscriptionItem)this.listBoxFeatures.Items[i];
                if (item != null)
                {
                    if (item.ElementId.ToString() == cmd.Uid)
                    {
                        // Because the list was cleared first, the removal count here is always 1,
                        // so one click never queues more than one entry.
                        this._itemsToRemove.Add(item.ID.ToString());

                        Mouse.OverrideCursor = Cursors.Wait;

                        // 1. get subscriptionquantity price            
                        double lastAmount = 0.0;
                        // The empty defaults route a swallowed, non-connection RegSys4Exception
                        // into the failure message below.
                        string qpLastAmountXML = "";
                        string qpNewAmountXML = "";
                        try
                        {
                            lastAmount = RegSys4.Instance.GetSubscriptionQuantityTotal();
                            _ = RegSys4.Instance.GetSubscriptionQuantityAvailable();

                            qpLastAmountXML = RegSys4.Instance.GetSubscriptionQuantityPrice(RegSys4.Instance.GetSubscriptionQuantityTotal());
                            // New quantity = total minus the one queued entry.
                            qpNewAmountXML = RegSys4.Instance.GetSubscriptionQuantityPrice(((int)lastAmount) - this._itemsToRemove.Count);
                        }
                        catch (RegSys4Exception ex)
                        {
                            // A missing connection shows its message and breaks out of the item
                            // loop. That ends the handler with the overview page unchanged and the
                            // ID still queued.
                            if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                            {
                                Mouse.OverrideCursor = null;
                                if (this._wih == null)
                                {
                                    EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                    d.ShowDialog();
                                }
                                else
                                {
                                    EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                    d.ShowDialog();
                                }
                                break;
                            }
                        }
                        Mouse.OverrideCursor = null;

                        // Missing XML shows the failure message and leaves the handler with the
                        // overview page still visible.
                        if (qpLastAmountXML == null || qpLastAmountXML.Length == 0 ||
                            qpNewAmountXML == null || qpNewAmountXML.Length == 0)
                        {
                            if (this._wih == null)
                            {
                                EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                d.ShowDialog();
                            }
                            else
                            {
                                EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                d.ShowDialog();
                            }
                            return;
                        }

                        this._lastAmount = (int)lastAmount;

                        // The same price and vat extraction as the other pricing handlers, with
                        // separate loop variables because i is already in use by the outer loop.
                        XmlDocument xml = new XmlDocument();
                        xml.LoadXml(qpLastAmountXML);
                        xml.DocumentElement.SetAttribute("xml:space", "preserve");

                        string sPriceLastAmount = null;
                        string sVATLastAmount = null;
                        for (int iLastAmount = 0; iLastAmount < xml.DocumentElement.ChildNodes.Count; iLastAmount++)
                        {
                            if (xml.DocumentElement.ChildNodes.Item(iLastAmount).LocalName == "price")
                            {
                                sPriceLastAmount = xml.DocumentElement.ChildNodes.Item(iLastAmount).InnerText;
                            }
                            else if (xml.DocumentElement.ChildNodes.Item(iLastAmount).LocalName == "vat")
                            {
                                sVATLastAmount = xml.DocumentElement.ChildNodes.Item(iLastAmount).InnerText;
                            }
                        }

                        xml = new XmlDocument();
                        xml.LoadXml(qpNewAmountXML);
                        xml.DocumentElement.SetAttribute("xml:space", "preserve");

                        string sPriceNewAmount = null;
                        string sVATNewAmount = null;
                        for (int iNewAmount = 0; iNewAmount < xml.DocumentElement.ChildNodes.Count; iNewAmount++)
                        {
                            if (xml.DocumentElement.ChildNodes.Item(iNewAmount).LocalName == "price")
                            {
                                sPriceNewAmount = xml.DocumentElement.ChildNodes.Item(iNewAmount).InnerText;
                            }
                            else if (xml.DocumentElement.ChildNodes.Item(iNewAmount).LocalName == "vat")
                            {
                                sVATNewAmount = xml.DocumentElement.ChildNodes.Item(iNewAmount).InnerText;
                            }
                        }

                        this.textFieldLastAmount.Text = ((int)lastAmount).ToString();
                        // The new amount shown is total minus one, matching the quantity priced
                        // above.
                        this.textFieldNewAmount.Text = (((int)lastAmount) - this._itemsToRemove.Count).ToString();

                        // Parsing uses en-US and display uses the currency's culture, as in the
                        // other pricing handlers.
                        CultureInfo en = new System.Globalization.CultureInfo("en-US");
                        CultureInfo fromAppService = TranslationManager.Instance.CurrentLanguage;
                        string currency = RegSys4.Instance.GetSubscriptionCurrency();
                        if (currency != null && currency.Length > 0)
                        {
                            fromAppService = this.GetCultureForCurrency(currency);
                        }
                        decimal vatLastAmount = Convert.ToDecimal(sVATLastAmount, en.NumberFormat);
                        decimal priceLastAmount = Convert.ToDecimal(sPriceLastAmount, en.NumberFormat);
                        decimal vatNewAmount = Convert.ToDecimal(sVATNewAmount, en.NumberFormat);
                        decimal priceNewAmount = Convert.ToDecimal(sPriceNewAmount, en.NumberFormat);
                        decimal sumLastAmount = (priceLastAmount + vatLastAmount);
                        decimal sumNewAmount = (priceNewAmount + vatNewAmount);

                        this.textFieldLastVat.Text = vatLastAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldLastPrice.Text = priceLastAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldNewVat.Text = vatNewAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldNewPrice.Text = priceNewAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldLastSum.Text = sumLastAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldNewSum.Text = sumNewAmount.ToString("N2", fromAppService.NumberFormat);

                        // Switches to the confirmation page and returns, so only the first item
                        // matching the button's Uid is handled.
                        this.gridSubscriptionOverview.Visibility = Visibility.Collapsed;
                        this.gridSubscriptionConfirmation.Visibility = Visibility.Visible;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a specific culture whose region uses the given ISO currency code, or the UI
        /// language if none does. The comparison upper-cases only the region's symbol, so the
        /// argument must already be upper case. "EUR" can match, but "eur" never does. Where
        /// several cultures share a currency, the first one enumerated decides the separators.
        /// </summary>
        private CultureInfo GetCultureForCurrency(string isoCurrencySymbol)
        {
            // Only specific cultures are listed, because a RegionInfo needs a culture tied to a
            // region; neutral cultures have none.
            IEnumerable<CultureInfo> cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures).ToList<CultureInfo>();
            foreach (var culture in cultures)
            {
                try
                {
                    // Building a RegionInfo from an LCID can throw for cultures that have no valid
                    // region identifier. The empty catch skips those cultures and moves on to the
                    // next.
                    var regionInfo = new RegionInfo(culture.LCID);
                    if (regionInfo.ISOCurrencySymbol.ToUpper() == isoCurrencySymbol)
                    {
                        return culture;
                    }
                }
                catch { };
            }
            // This fallback is reached when no culture uses the code, for example for an unknown
            // or lower-case code.
            return TranslationManager.Instance.CurrentLanguage;
        }

        /// <summary>
        /// Prices reactivating the clicked entry and shows the confirmation page. The ID is
        /// appended without clearing the list, so the added quantity equals the number of
        /// reactivation clicks so far. For example, with a total of 3, the first click prices 3 and
        /// 4.
        /// </summary>
        private void btnReactivateFeature_Click(object sender, RoutedEventArgs e)
        {
            Button cmd = (Button)sender;
            for (int i = 0; i < this.listBoxFeatures.Items.Count; i++)
            {
                ListBoxSubscriptionItem item = (ListBoxSubscriptionItem)this.listBoxFeatures.Items[i];
                if (item != null)
                {
                    if (item.ElementId.ToString() == cmd.Uid)
                    {
                        this._itemsToReactivate.Add(item.ID.ToString());

                        Mouse.OverrideCursor = Cursors.Wait;

                        // 1. get subscriptionquantity price            
                        double lastAmount = 0.0;
                        string qpLastAmountXML = "";
                        string qpNewAmountXML = "";
                        try
                        {
                            // The current price here is requested for the truncated lastAmount,
                            // not for a second total call.
                            lastAmount = RegSys4.Instance.GetSubscriptionQuantityTotal();
                            _ = RegSys4.Instance.GetSubscriptionQuantityAvailable();

                            qpLastAmountXML = RegSys4.Instance.GetSubscriptionQuantityPrice((int)lastAmount);
                            // New quantity = total plus every queued reactivation.
                            qpNewAmountXML = RegSys4.Instance.GetSubscriptionQuantityPrice(((int)lastAmount) + this._itemsToReactivate.Count);
                        }
                        catch (RegSys4Exception ex)
                        {
                            // Unlike btnCancelFeature_Click, any RegSys4Exception leaves the loop
                            // here. The connection message appears only for a missing connection,
                            // and the ID stays queued either way.
                            Mouse.OverrideCursor = null;
                            if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION)
                            {
                                if (this._wih == null)
                                {
                                    EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                    d.ShowDialog();
                                }
                                else
                                {
                                    EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_internetconnection_missing").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                    d.ShowDialog();
                                }
                            }
                            break;
                        }

                        Mouse.OverrideCursor = null;
                        // Missing XML shows the failure message and keeps the overview page
                        // visible.
                        if (qpLastAmountXML == null || qpLastAmountXML.Length == 0 ||
                            qpNewAmountXML == null || qpNewAmountXML.Length == 0)
                        {
                            if (this._wih == null)
                            {
                                EMMessageDialog d = new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                d.ShowDialog();
                            }
                            else
                            {
                                EMMessageDialog d = new EMMessageDialog(this._wih.Owner, TranslationManager.Instance.Translate("common_executed_operation_failed").ToString(), EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error);
                                d.ShowDialog();
                            }
                            return;
                        }

                        this._lastAmount = (int)lastAmount;

                        // The same price and vat extraction as in the other pricing handlers, run
                        // on the XML for the current total.
                        XmlDocument xml = new XmlDocument();
                        xml.LoadXml(qpLastAmountXML);
                        xml.DocumentElement.SetAttribute("xml:space", "preserve");

                        string sPriceLastAmount = null;
                        string sVATLastAmount = null;
                        for (int iLastAmount = 0; iLastAmount < xml.DocumentElement.ChildNodes.Count; iLastAmount++)
                        {
                            if (xml.DocumentElement.ChildNodes.Item(iLastAmount).LocalName == "price")
                            {
                                sPriceLastAmount = xml.DocumentElement.ChildNodes.Item(iLastAmount).InnerText;
                            }
                            else if (xml.DocumentElement.ChildNodes.Item(iLastAmount).LocalName == "vat")
                            {
                                sVATLastAmount = xml.DocumentElement.ChildNodes.Item(iLastAmount).InnerText;
                            }
                        }

                        xml = new XmlDocument();
                        xml.LoadXml(qpNewAmountXML);
                        xml.DocumentElement.SetAttribute("xml:space", "preserve");

                        string sPriceNewAmount = null;
                        string sVATNewAmount = null;
                        for (int iNewAmount = 0; iNewAmount < xml.DocumentElement.ChildNodes.Count; iNewAmount++)
                        {
                            if (xml.DocumentElement.ChildNodes.Item(iNewAmount).LocalName == "price")
                            {
                                sPriceNewAmount = xml.DocumentElement.ChildNodes.Item(iNewAmount).InnerText;
                            }
                            else if (xml.DocumentElement.ChildNodes.Item(iNewAmount).LocalName == "vat")
                            {
                                sVATNewAmount = xml.DocumentElement.ChildNodes.Item(iNewAmount).InnerText;
                            }
                        }

                        this.textFieldLastAmount.Text = ((int)lastAmount).ToString();
                        // The new amount shown is total plus the queued reactivation count,
                        // matching the priced quantity.
                        this.textFieldNewAmount.Text = (((int)lastAmount) + this._itemsToReactivate.Count).ToString();

                        // Parsing uses en-US and display uses the currency's culture, as elsewhere
                        // in this dialog.
                        CultureInfo en = new System.Globalization.CultureInfo("en-US");
                        CultureInfo fromAppService = TranslationManager.Instance.CurrentLanguage;
                        string currency = RegSys4.Instance.GetSubscriptionCurrency();
                        if (currency != null && currency.Length > 0)
                        {
                            fromAppService = this.GetCultureForCurrency(currency);
                        }
                        decimal vatLastAmount = Convert.ToDecimal(sVATLastAmount, en.NumberFormat);
                        decimal priceLastAmount = Convert.ToDecimal(sPriceLastAmount, en.NumberFormat);
                        decimal vatNewAmount = Convert.ToDecimal(sVATNewAmount, en.NumberFormat);
                        decimal priceNewAmount = Convert.ToDecimal(sPriceNewAmount, en.NumberFormat);
                        decimal sumLastAmount = (priceLastAmount + vatLastAmount);
                        decimal sumNewAmount = (priceNewAmount + vatNewAmount);

                        this.textFieldLastVat.Text = vatLastAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldLastPrice.Text = priceLastAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldNewVat.Text = vatNewAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldNewPrice.Text = priceNewAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldLastSum.Text = sumLastAmount.ToString("N2", fromAppService.NumberFormat);
                        this.textFieldNewSum.Text = sumNewAmount.ToString("N2", fromAppService.NumberFormat);

                        // Switches to the confirmation page and returns after the first matching
                        // item.
                        this.gridSubscriptionOverview.Visibility = Visibility.Collapsed;
                        this.gridSubscriptionConfirmation.Visibility = Visibility.Visible;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A double-click opens the selected entry's project by building a throwaway Button whose
        /// Uid is the item's ElementId and passing it to btnOpen_Click, which matches on Uid and
        /// closes the dialog. Entries whose Open button is hidden, such as "Demo" entries, do
        /// nothing on double-click.
        /// </summary>
        private void listBoxFeatures_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxSubscriptionItem selectedItem = (ListBoxSubscriptionItem)this.listBoxFeatures.SelectedItem;
            if (selectedItem != null)
            {
                if (selectedItem.IsButtonOpenVisible)
                {
                    Button button = new Button();
                    button.Uid = selectedItem.ElementId.ToString();
                    this.btnOpen_Click(button, e);
                }
            }
        }
    }
}
