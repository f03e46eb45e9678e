/*
 * Opens the main form and checks its grade tree. It must hold one node per grade, with 高一 first
 * even though the 高二 room is inserted first.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ShiShiBianPai.Tests
{
    public class MainFormTests : TestDb
    {
        [Fact]
        public void MainForm_opens_listing_the_grades()
        {
            room("01", "高二", 30);
            room("02", "高一", 30);
            using (MainForm form = new MainForm())
            {
                form.Show();
                Assert.Equal(new[] { "高一", "高二" }, form.tvGU.Nodes.Cast<TreeNode>().Select(n => n.Text));
                form.Close();
            }
        }
    }
}
