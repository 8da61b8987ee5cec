/*
 * Holds display data for one subscription entry in a list box: text, text brush, an ID and
 * visibility flags for its open, create, reactivate and cancel buttons. Each new instance also
 * takes a sequence number from a shared counter.
 */
namespace Ralbevel.ApplicationAssembly
{
	public class ListBoxSubscriptionItem
	{
		/// <summary>
		/// Shared by all instances and set to 1 by the static constructor, so the first item
		/// created gets ElementId 1 and the second gets 2.
		/// </summary>
		public static int ElementIdCounter;

		private int elementId;

		private string text;

		private System.Windows.Media.Brush textColor;

		private int id;

		private bool isButtonOpenVisible;

		private bool isButtonCreateVisible;

		private bool isButtonReactivateVisible;

		private bool isButtonCancelVisible;

		public int ElementId
		{
			get
			{
				return this.elementId;
			}
			set
			{
				this.elementId = value;
			}
		}

		public int ID
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public bool IsButtonCancelVisible
		{
			get
			{
				return this.isButtonCancelVisible;
			}
			set
			{
				this.isButtonCancelVisible = value;
			}
		}

		public bool IsButtonCreateVisible
		{
			get
			{
				return this.isButtonCreateVisible;
			}
			set
			{
				this.isButtonCreateVisible = value;
			}
		}

		public bool IsButtonOpenVisible
		{
			get
			{
				return this.isButtonOpenVisible;
			}
			set
			{
				this.isButtonOpenVisible = value;
			}
		}

		public bool IsButtonReactivateVisible
		{
			get
			{
				return this.isButtonReactivateVisible;
			}
			set
			{
				this.isButtonReactivateVisible = value;
			}
		}

		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}

		public System.Windows.Media.Brush TextColor
		{
			get
			{
				return this.textColor;
			}
			set
			{
				this.textColor = value;
			}
		}

		static ListBoxSubscriptionItem()
		{
			ListBoxSubscriptionItem.ElementIdCounter = 1;
		}

		public ListBoxSubscriptionItem()
		{
			 // Post-increment gives this item the current counter value and advances the counter;
			 // ElementId is independent of ID, which callers set themselves.
			 this.ElementId = ListBoxSubscriptionItem.ElementIdCounter++;
		}
	}
}
