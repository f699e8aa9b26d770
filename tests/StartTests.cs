/*
 * Checks that MainForm fills its three category combo boxes from the config files on load. It also
 * checks that choosing a higher level refilters the levels below it.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace SELNERIO.Tests
{
	public class StartTests
	{
		static List<string> Shown(ComboBox box)
		{
			List<string> texts = new List<string>();
			// GetItemText returns the displayed text, because the items are data rows rather than
			// strings.
			foreach(object item in box.Items) texts.Add(box.GetItemText(item));
			return texts;
		}
		
		[Fact]
		public void LoadFillsTheCategoriesFromTheConfigFiles()
		{
			using(MainForm form = Ui.Open())
			{
				Assert.Equal(new[]{"女装", "女鞋"}, Shown(Ui.Get<ComboBox>(form, "drpCata1")));
				Assert.Equal(new[]{"上衣", "裙子"}, Shown(Ui.Get<ComboBox>(form, "drpCata2")));
				Assert.Equal(new[]{"T恤", "衬衫"}, Shown(Ui.Get<ComboBox>(form, "drpCata3")));
			}
		}
		
		[Fact]
		public void ChoosingALevelRefiltersTheLevelsBelow()
		{
			using(MainForm form = Ui.Open())
			{
				Ui.Get<ComboBox>(form, "drpCata1").SelectedIndex = 1;
				Assert.Equal(new[]{"单鞋", "靴子"}, Shown(Ui.Get<ComboBox>(form, "drpCata2")));
				Assert.Equal(new[]{"单鞋"}, Shown(Ui.Get<ComboBox>(form, "drpCata3")));
				Ui.Get<ComboBox>(form, "drpCata2").SelectedIndex = 1;
				Assert.Equal(new[]{"短靴"}, Shown(Ui.Get<ComboBox>(form, "drpCata3")));
				// SelectedValue is the whole DataRowView here, which gives access to columns such
				// as cata_word.
				DataRowView row = (DataRowView)Ui.Get<ComboBox>(form, "drpCata3").SelectedValue;
				Assert.Equal("duanxue", row["cata_word"]);
			}
		}
	}
}
