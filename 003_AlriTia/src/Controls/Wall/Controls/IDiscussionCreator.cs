/*
 * Internal contract for a discussion composer. SendDiscussion takes a subject, recipients, CC
 * recipients, attachment file names, tags, and collaboration and follow-up objects, and returns a
 * BaseContentClass. It also exposes reset, a body, a loaded item, snapshot capture and restore,
 * and a RequestSend event.
 */
using System;
using System.Windows.Forms;
using QuariVia.Data;
using System.Collections.Generic;
using AlriTia.Extra;

namespace AlriTia.Controls.Wall.Controls
{
    interface IDiscussionCreator
    {
        bool Visible { get; set; }
        BaseContentClass SendDiscussion(string subject, List<IShareWith> shareWith, List<IShareWith> shareWithCC, List<string> attachmentsFileNames, 
                                        List<ITag> tags, CollaborationToolClass collaborationProxy, FollowUpClass followUpClass);
        void Reset();
        bool MustHaveRecipients { get; }
        BaseContentClass LoadedItem { get; }
        ISnapShot GenerateSnapShot();
        void TryRestoreSnapShot(ISnapShot snapShot);

        string Body { get; }

        event EventHandler RequestSend;
    }
}
