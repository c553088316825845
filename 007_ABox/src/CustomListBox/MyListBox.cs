/*
 * Draws a ListBox row by row. Each row gets a background chosen by selection and by even or odd
 * index, then an optional icon scaled to a shared size, then its text. Items may be MyListBoxItem,
 * whose ToString supplies the text, or any other object, which is drawn as text only. Call
 * SetIconSize before rows are shown so the row height matches the icon.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CustomListBox
{
    /// <summary>
    /// 带图标的列表项
    /// </summary>
    public class MyListBoxItem
    {
        public string Text;
        public Image Image;

        public MyListBoxItem(string _text, Image _image)
        {
            Text = _text;
            Image = _image;
        }

        /// <summary>
        /// ListBox shows an item's ToString, so returning Text is what puts the row text on screen.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// 隔行变色、带图标的列表框
    /// </summary>
    public class MyListBox : ListBox
    {
        public Color RowBackColor1 { get; set; }
        public Color RowBackColor2 { get; set; }
        public Color SelectedColor { get; set; }
        private Size iconSize = new Size(16, 16);

        public MyListBox()
        {
            RowBackColor1 = Color.White;
            RowBackColor2 = Color.White;
            SelectedColor = SystemColors.Highlight;
            // OwnerDrawFixed makes the control call OnDrawItem for every row, and all rows share
            // ItemHeight.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// 设置图标大小，行高随之调整
        /// </summary>
        public void SetIconSize(int _width, int _height)
        {
            iconSize = new Size(_width, _height);
            // The row height leaves 2 pixels above and below the icon: SetIconSize(24, 24) gives
            // ItemHeight 28.
            ItemHeight = _height + 4;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Drawing can be requested with index -1 when the list is empty; such calls paint
            // nothing.
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                return;
            }
            Color backColor = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? SelectedColor
                : (e.Index % 2 == 0 ? RowBackColor1 : RowBackColor2);
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            int textLeft = e.Bounds.Left + 2;
            MyListBoxItem item = Items[e.Index] as MyListBoxItem;
            if (item != null && item.Image != null)
            {
                // The icon is centred vertically: with row height 28 and icon height 24 its top is
                // Bounds.Top + 2, and the text then starts 2 + 24 + 4 = 30 pixels in.
                e.Graphics.DrawImage(item.Image, e.Bounds.Left + 2, e.Bounds.Top + (e.Bounds.Height - iconSize.Height) / 2, iconSize.Width, iconSize.Height);
                textLeft += iconSize.Width + 4;
            }
            TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), Font,
                new Rectangle(textLeft, e.Bounds.Top, e.Bounds.Right - textLeft, e.Bounds.Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
