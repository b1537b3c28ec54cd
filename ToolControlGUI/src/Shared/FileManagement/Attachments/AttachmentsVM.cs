using System;
using System.Collections.Generic;
using System.ComponentModel;
using ToolControlGUI.AdminClient;
using ToolControlSystem.Wcf;

namespace ToolControlGUI.Shared.FileManagement.Attachments
{
    /// <summary>
    /// The Attachments tab: the files attached to the selected object, as the service lists them. It
    /// changes nothing, so it raises neither Changed nor ConflictingUpdate.
    /// </summary>
    public class AttachmentsVM : INotifyPropertyChanged, IObjectEditorSubUI
    {
        private readonly IDisplayManagerInfo mInfo;
        private readonly WcfAttachmentInfoTransferRequest.ObjectTypes mObjectType;
        private List<WcfAttachmentInfo> mAttachments = new List<WcfAttachmentInfo>();

        public AttachmentsVM(IDisplayManagerInfo info, WcfAttachmentInfoTransferRequest.ObjectTypes objectType)
        {
            mInfo = info;
            mObjectType = objectType;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event Action Changed;
        public event Action ConflictingUpdate;

        public List<WcfAttachmentInfo> Attachments
        {
            get => mAttachments;
            private set
            {
                mAttachments = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Attachments)));
            }
        }

        public void ChangeSelection(int id, bool[] permissions)
        {
            Attachments = mInfo.ServiceInterface.GetAttachmentList(new WcfAttachmentInfoTransferRequest { ObjectType = mObjectType, ObjectId = id });
        }

        /// <summary>
        /// A new object has no attachments yet.
        /// </summary>
        public void CreateNew(int homeLocationId, bool[] permissions)
        {
            Attachments = new List<WcfAttachmentInfo>();
        }

        /// <summary>
        /// Lets go of the views bound to it.
        /// </summary>
        public void Dispose() => PropertyChanged = null;
    }
}
