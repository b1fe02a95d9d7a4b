// Stand-in for OboutInc's EasyMenu_Pro menu control, a commercial control that no registry serves.
// It keeps only what the header needs: StyleFolder, the folder of the menu's stylesheet, which it links
// into the page. The menu entries themselves are rendered by Header.ascx from the Menu table.
using System.Web.UI;

namespace OboutInc.EasyMenu_Pro
{
    public class EasyMenu : Control
    {
        public string StyleFolder { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"" + ResolveUrl(StyleFolder + "/style.css") + "\" />");
        }
    }
}
