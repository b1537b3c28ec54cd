/*
 * Supplies the ID card header for a group: its display name, an empty sub name and the shared
 * group image resource. Selecting loads the group by id over a new database connection; creating
 * shows a blank WcfGroup. The Group setter raises a property change so bindings pick up the new
 * group.
 */
using GuiShared;
using ToolControlSystem.DisplayClasses;
using ToolControlSystem.LocalizedText;
using ToolControlSystem.Wcf;
using Database;
using Database.Getters;
using System.Data.Common;
using ToolControlGUI.Shared;
using System.Windows.Media;
using System.Media;
using System.Windows.Media.Imaging;
using System.Windows;

namespace ToolControlGUI.Employees.Groups
{
  public class GroupIdCardVM : AbstractIdCard
  {
    private WcfGroup mGroup;
    public WcfGroup Group
    {
      get
      {
        return mGroup;
      }
      set
      {
        mGroup = value;
        OnPropertyChanged(nameof(Group));
      }
    }

    public GroupIdCardVM(IDisplayManagerInfo info) : base(info)
    {
    }

    public override string DisplayName
    {
      get
      {
        // The null-conditional gives a null name while no group is loaded.
        return Group?.DisplayName;
      }
    }

    public override string SubName
    {
      get
      {
        return string.Empty;
      }
    }

    protected override ImageSource GetImage()
    {
      // Freezing the bitmap lets it be shared across threads; GetMiniImage returns the same
      // resource without freezing it.
      BitmapImage image = Application.Current.FindResource("Group_Image") as BitmapImage;
      image.Freeze();
      return image;
    }

    protected override ImageSource GetMiniImage()
    {
      return Application.Current.FindResource("Group_Image") as BitmapImage;
    }

    protected override void ChangeSelection(int id)
    {
      using (DbConnection conn = DalFactory.GetDbConnection(mInfo.DbConnectionString))
      {
        conn.Open();
        WcfGroupGetter groupGetter = new WcfGroupGetter(conn);
        // Whatever the getter returns for an unknown id is stored as is; DisplayName tolerates
        // null.
        Group = groupGetter.GetByPrimaryKey(id);
      }
    }

    protected override void CreateNew(int homeLocationId)
    {
      Group = new WcfGroup();
    }
  }
}
