/*
 * The property sheet of the tool box: shows the element the main window selects in it.
 */
using System.Windows.Forms;

namespace ToolBoxLib
{
	public class TraceProperty : UserControl
	{
		public PropertyGrid propertyGrid1;

		public TraceProperty()
		{
			propertyGrid1 = new PropertyGrid();
			propertyGrid1.Dock = DockStyle.Fill;
			propertyGrid1.ToolbarVisible = false;
			propertyGrid1.HelpVisible = false;
			this.Controls.Add(propertyGrid1);
		}
	}
}
