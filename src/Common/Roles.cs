/*
 * Permission levels stored as byte values with Chinese display descriptions; DoRoles passes them
 * on cast to int.
 */
using System.ComponentModel;

namespace CaldaLix.MsnServer.Common
{
    public enum Roles : byte
    {          
        [Description("无任何权限")]None = 0,
        [Description("管理联系人")]ManageContact = 1,
        [Description("访问联系人")]ViewContact = 2,
        [Description("管理意见/建议/留言")]ManageFeedback = 3
    }
}
