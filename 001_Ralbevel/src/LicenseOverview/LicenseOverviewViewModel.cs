/*
 * Builds the lists behind a license overview screen from an XML description supplied by the
 * registration system. The constructor reads the registration-system model from an attribute on
 * the entry assembly and passes it to LoadLicenses. LoadLicenses does work only for the version 4
 * and 4.5 models. It fetches the XML from the RegSys4 singleton, walks down to the first "License"
 * element, and turns each child into a LicenseViewModel in Licenses. If the next sibling element
 * is "Teaser", its children go into Teasers the same way. Bought and Visibility come from queries
 * to the same singleton, and failures are traced instead of thrown.
 */
using SyreFen.ViewModels;
using Ralbevel.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Xml;

namespace LicenseOverview
{
  [Locator("LicenseOverviewViewModel")]
  class LicenseOverviewViewModel : ViewModelBase
  {
    #region Properties
    /// <summary>
    /// Backing list for Licenses. The constructor sets it to an empty collection, and
    /// BoughtLicenses and AvailableLicenses read it directly, so setting Licenses to null makes
    /// both getters throw.
    /// </summary>
    ObservableCollection<SyreFen.ViewModels.LicenseViewModel> licenses;
    public ObservableCollection<SyreFen.ViewModels.LicenseViewModel> Licenses
    {
      get
      {
        return licenses;
      }

      set
      {
        licenses = value;
        OnPropertyChanged("Licenses");
      }
    }
    public ObservableCollection<SyreFen.ViewModels.LicenseViewModel> BoughtLicenses
    {
      get
      {
        // Each read returns a new filtered snapshot. Later changes to Licenses show up only when
        // the getter is read again, and nothing in this class raises a change notification for it.
        return new ObservableCollection<LicenseViewModel>(licenses.Where(x => x.Bought == true));
      }
      private set
      {

      }
    }
    public ObservableCollection<SyreFen.ViewModels.LicenseViewModel> AvailableLicenses
    {
      get
      {
        return new ObservableCollection<LicenseViewModel>(licenses.Where(x => x.Bought == false));
      }
      private set
      {

      }
    }
    ObservableCollection<SyreFen.ViewModels.LicenseViewModel> teasers;
    public ObservableCollection<SyreFen.ViewModels.LicenseViewModel> Teasers
    {
      get
      {
        return teasers;
      }

      set
      {
        teasers = value;
        OnPropertyChanged("Teasers");
      }
    }
    #endregion

    public LicenseOverviewViewModel()
    {
      licenses = new ObservableCollection<LicenseViewModel>();
      teasers = new ObservableCollection<LicenseViewModel>();

      // If the entry assembly carries no such attribute, the model is unknown and LoadLicenses
      // returns without touching the lists, so both stay empty.
      Ralbevel.ApplicationUtils.AssemblyEMRegSysVersionAttribute regSysVersionAttribute = (Ralbevel.ApplicationUtils.AssemblyEMRegSysVersionAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetEntryAssembly(), typeof(Ralbevel.ApplicationUtils.AssemblyEMRegSysVersionAttribute));
      if (regSysVersionAttribute != null)
      {
        this.LoadLicenses(regSysVersionAttribute.EMRegSysVersion);
      }
      else
      {
        this.LoadLicenses(Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelUnkown);
      }
    }

    /// <summary>
    /// Function to read all available licenses from the registry system and fills them into this.Licenses 
    /// </summary>
    public void LoadLicenses(Ralbevel.ApplicationUtils.EMREGSYSMODEL model = Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelUnkown)
    {
      // This stays empty when the singleton is null. LoadXml then throws on the empty string after
      // the lists have been cleared, so both lists end up empty and the error is traced.
      string availableLicenseInfoXML = "";

			// Any other model falls straight through, leaving Licenses and Teasers unchanged.
			if (model == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 || model == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
			{
				Ralbevel.Registration.RegSys4.RegSys4 regSys = Ralbevel.Registration.RegSys4.RegSys4.Instance;
				try
				{
          if (Ralbevel.Registration.RegSys4.RegSys4.Instance != null)
          {
            availableLicenseInfoXML = regSys.GetAvailableLicenseInfoXML();
          }
				}
				catch (Exception ex)
				{
					// A fetch failure is traced as Critical and returns before the lists are
					// cleared, so the previous entries stay visible.
					Ralbevel.ApplicationUtils.AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, ex.Message);
					return;
				}

				// The lists are cleared before parsing. A failure partway through therefore keeps
				// whatever entries were already added.
				Licenses.Clear();
        Teasers.Clear();
				try
				{
					System.Xml.XmlDocument availableLicenses = new XmlDocument();
					// With a null resolver, LoadXml does not fetch external resources such as DTDs
					// referenced by the text.
					availableLicenses.XmlResolver = null;
					availableLicenses.LoadXml(availableLicenseInfoXML);
					XmlNode rootNode = availableLicenses.DocumentElement;

					// The loop follows first children only. For
					// <Root><License>…</License><Teaser>…</Teaser></Root> it stops at License. If
					// no License element lies on that chain, it stops at a leaf and no licenses
					// are read.
					while (rootNode.Name != "License" && rootNode.HasChildNodes)
					{
						rootNode = rootNode.FirstChild;
					}

					var licensesNode = rootNode.ChildNodes;

					for (int licenseCounter = 0; licenseCounter < licensesNode.Count; licenseCounter++)
					{
						var licenseNode = licensesNode.Item(licenseCounter);
						// The index becomes the position, and the last flag is set when index + 1
						// equals the count. With 3 entries, index 2 is last, and index 0 is marked
						// first by the constructor.
						LicenseViewModel license = new LicenseViewModel(licenseCounter, licenseCounter + 1 == licensesNode.Count);

						// Fields are matched in document order. A "Price" element with text "EUR"
						// changes the awaited element to "Price_EUR", so that price is picked up
						// only if it comes after "Price". A repeated element overwrites the
						// earlier value.
						string priceField = "Price";
						string id = null;
						string price = null;
						string priceGlobal = "";
						string buyLink = null;
						string info = null;
						string visibilityCondition = "";
						string licenseTest = null;
						string teaser = "";

						var licenseFields = licenseNode.ChildNodes;
						for (int fieldCounter = 0; fieldCounter < licenseFields.Count; fieldCounter++)
						{
							var field = licenseFields.Item(fieldCounter);
							if (field.LocalName == "ID")
							{
								id = field.InnerText;
							}
							else if (field.LocalName == "BuyLink")
							{
								buyLink = field.InnerText;
							}
							else if (field.LocalName == "Price")
							{
								priceField = "Price_" + field.InnerText;
							}
							else if (field.LocalName == priceField)
							{
								price = field.InnerText;
							}
							else if (field.LocalName == "Visibility")
							{
								visibilityCondition = field.InnerText;
							}
							else if (field.LocalName == "Price_Global")
							{
								priceGlobal = field.InnerText;
							}
							else if (field.LocalName == "Info")
							{
								info = field.InnerText;
							}
							else if (field.LocalName == "LicenseTest")
							{
								licenseTest = field.InnerText;
							}
							else if (field.LocalName == "Teaser")
							{
								teaser = field.InnerText;
							}
						}

						license.Id = id;
            // Without an ID element, id is null and ToString throws. The outer catch traces this
            // and stops, so later entries and teasers are not read. The Name setter stores the
            // translation of the key "LICENSE_<id>".
            license.Name = "LICENSE_" + id.ToString();
            license.InfoLink = info;
            
            // A missing or blank price takes Price_Global, which defaults to "". The resulting
            // Price is therefore empty, not null.
            if (string.IsNullOrWhiteSpace(price))
						{
              price = priceGlobal;
            }

						license.Price = price;
						license.BuyLink = buyLink;



						// Nothing in this method sets Bought back to false. An entry stays
						// unbought, the default of a new LicenseViewModel, unless one of these
						// checks succeeds.
						if (regSys.IsNamedLicenseAvailable(licenseTest))
						{
							license.Bought = true;
						}

						if (!string.IsNullOrWhiteSpace(teaser))
						{
							// Teaser names are separated by semicolons. For "A;B", A is checked
							// first, and the first available name marks the license bought.
							string[] conditions = teaser.Split(new char[] { ';' }).AsEnumerable().ToArray();
							foreach (var teaserCondition in conditions)
							{
								if (regSys.IsNamedLicenseAvailable(teaserCondition))
								{
									license.Bought = true;
									break;
								}
							}
						}

						// Without a Visibility element, Visibility keeps its default of false.
						if (!string.IsNullOrWhiteSpace(visibilityCondition))
						{
							license.Visibility = regSys.EvaluateCondition(visibilityCondition);
						}

            Licenses.Add(license);
					}

          // The Teaser section must be the immediate next sibling of the License element. If there
          // is none, NextSibling is null and reading Name throws, which the catch below traces.
          // The licenses already added are kept.
          rootNode = rootNode.NextSibling;

          if(rootNode.Name == "Teaser")
          {
            licensesNode = rootNode.ChildNodes;

            // Teaser entries are parsed like licenses but have no Teaser field. Their Bought flag
            // depends only on LicenseTest.
            for (int licenseCounter = 0; licenseCounter < licensesNode.Count; licenseCounter++)
            {
              var licenseNode = licensesNode.Item(licenseCounter);
              LicenseViewModel license = new LicenseViewModel(licenseCounter, licenseCounter + 1 == licensesNode.Count);

              string priceField = "Price";
              string id = null;
              string price = null;
              string priceGlobal = "";
              string buyLink = null;
              string info = null;
              string visibilityCondition = "";
              string licenseTest = null;

              var licenseFields = licenseNode.ChildNodes;
              for (int fieldCounter = 0; fieldCounter < licenseFields.Count; fieldCounter++)
              {
                var field = licenseFields.Item(fieldCounter);
                if (field.LocalName == "ID")
                {
                  id = field.InnerText;
                }
                else if (field.LocalName == "BuyLink")
                {
                  buyLink = field.InnerText;
                }
                else if (field.LocalName == "Price")
                {
                  priceField = "Price_" + field.InnerText;
                }
                else if (field.LocalName == priceField)
                {
                  price = field.InnerText;
                }
                else if (field.LocalName == "Visibility")
                {
                  visibilityCondition = field.InnerText;
                }
                else if (field.LocalName == "Price_Global")
                {
                  priceGlobal = field.InnerText;
                }
                else if (field.LocalName == "Info")
                {
                  info = field.InnerText;
                }
                else if (field.LocalName == "LicenseTest")
                {
                  licenseTest = field.InnerText;
                }
              }

              license.Id = id;
              license.Name = "LICENSE_" + id.ToString();
              license.InfoLink = info;

              if (string.IsNullOrWhiteSpace(price))
              {
                price = priceGlobal;
              }

              license.Price = price;
              license.BuyLink = buyLink;

              if (regSys.IsNamedLicenseAvailable(licenseTest))
              {
                license.Bought = true;
              }

              if (!string.IsNullOrWhiteSpace(visibilityCondition))
              {
                license.Visibility = regSys.EvaluateCondition(visibilityCondition);
              }

              Teasers.Add(license);
            }
          }

        }
				catch (Exception ex)
				{
					// A parse error is traced as Error, and the entries added so far remain.
					Ralbevel.ApplicationUtils.AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Error, 0, ex.Message);
					return;
				}
			}
    }
  }
}
