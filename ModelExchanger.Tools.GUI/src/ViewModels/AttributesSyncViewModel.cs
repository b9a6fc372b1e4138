using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GarveNor.IOC;
using log4net;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.Base;
using MvvmCross.Commands;

namespace ModelExchanger.Tools.GUI.ViewModels
{
    /// <summary>
    /// BIM+ screen that makes the selected team's free attributes hold every attribute the BIM+
    /// data access writes: missing ones are created and those with another name are renamed.
    /// </summary>
    public class AttributesSyncViewModel : BimPlusBaseViewModel
    {
        public AttributesSyncViewModel(IBootstrapperOrchestrator bootstrapperOrchestrator, IApplicationSettings settings, IEventService eventService, ILog logger)
            : base(bootstrapperOrchestrator, settings, eventService, logger)
        {
        }

        /// <summary>
        /// Raised once Initialize has read the stored password, so the view can fill its password
        /// box.
        /// </summary>
        public event EventHandler<string> OnPasswordSet;

        public override async Task Initialize()
        {
            await base.Initialize();
            this.OnPasswordSet?.Invoke(this, this.Password);
        }

        #region Properties

        public string Password => this.ConnectionInfo?.Password;

        #endregion

        #region Commands

        public ICommand SyncCommand => new MvxAsyncCommand(this.SyncCommand_Execute);

        /// <summary>
        /// The wanted attributes, ids and names, are those the BIM+ data access's mapper holds.
        /// </summary>
        private async Task SyncCommand_Execute(CancellationToken token)
        {
            if (!this.IsAuthenticated || this.SelectedTeam == null)
            {
                this.EventService.Publish(MessageEvent.BimPlus("Sign in and select a team first."));
                return;
            }

            this.EventService.Publish(new IsBusyChangedEvent(true, "Synchronizing free attributes..."));
            try
            {
                var wanted = this.Scope.GetService<IIdToFreeAttributeMapper>().GetFreeAttributes();
                var existing = (await this.BimPlusClient.GetFreeAttributesAsync(token)).ToDictionary(a => a.Id);

                int created = 0, renamed = 0;
                foreach (var attribute in wanted)
                {
                    if (!existing.TryGetValue(attribute.Id, out var present))
                    {
                        await this.BimPlusClient.CreateFreeAttributeAsync(attribute, token);
                        created++;
                    }
                    else if (present.Name != attribute.Name)
                    {
                        // The stored attribute is sent back so that only its name changes.
                        present.Name = attribute.Name;
                        await this.BimPlusClient.UpdateFreeAttributeAsync(present, token);
                        renamed++;
                    }
                }

                this.EventService.Publish(MessageEvent.BimPlus(
                    $"Free attributes synchronized: {created} created, {renamed} renamed, {wanted.Count - created - renamed} unchanged."));
            }
            catch (Exception e)
            {
                this.EventService.Publish(MessageEvent.BimPlus(e.GetMessages()));
                this.Logger.Error(e.Message, e);
            }
            this.EventService.Publish(new IsBusyChangedEvent(false, "Working..."));
        }

        #endregion
    }
}
