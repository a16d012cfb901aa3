using System.Drawing;
using System.Windows.Forms;

namespace SuperMultiMode
{
	/// <summary>
	/// Pop-up message that the phase threads show while a run goes on.
	/// </summary>
	public class MessageForm : Form
	{
		public string m_strMessage = "";	//!< Message to display, drawn on each paint.

		public MessageForm()
		{
			this.Text = Properties.Resources.ids_AplTitle;
			this.ClientSize = new Size(360, 120);
			this.Font = new Font(this.Font.FontFamily, 14F);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			TextRenderer.DrawText(e.Graphics, m_strMessage, this.Font, this.ClientRectangle, this.ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
		}
	}
}
