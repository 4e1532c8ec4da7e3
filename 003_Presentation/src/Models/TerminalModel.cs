using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using MelriVik.Omni.Domain.DataModel.Base.Setup;
using MelriVik.Omni.Domain.DataModel.Base.Setup.SpecialCase;
using MelriVik.Omni.Domain.Services.Inventory.Terminals;
using TerminalRepository = MelriVik.Omni.Inventory.Infrastructure.Data.Sqlite.Terminals.TerminalRepository;

namespace Presentation.Models
{
    /// <summary>
    /// Loads the terminal and its store from the replicated data on the device.
    /// </summary>
    public class TerminalModel : BaseModel
    {
        private readonly ITerminalRepository terminalRepository;

        public TerminalModel(Context context) : base(context)
        {
            terminalRepository = new TerminalRepository();
        }

        /// <summary>
        /// Ids that were not replicated give UnknownTerminal / UnknownStore. It may run on a pool
        /// thread, so a failure is logged, not shown, and gives an UnknownTerminal.
        /// </summary>
        public async Task<Terminal> GetTerminal(string terminalId, string storeId)
        {
            try
            {
                return await Task.Run(() =>
                {
                    Terminal terminal = terminalRepository.TerminalGetById(terminalId);
                    terminal.Store = terminalRepository.StoreGetById(storeId);
                    return terminal;
                });
            }
            catch (Exception ex)
            {
                LogException(ex);
                return new UnknownTerminal(terminalId);
            }
        }

        /// <summary>
        /// The stores replicated to the device; none (after a message) when they cannot be read.
        /// </summary>
        public async Task<List<Store>> GetStores()
        {
            try
            {
                return await Task.Run(() => terminalRepository.StoresGetAll());
            }
            catch (Exception ex)
            {
                await HandleUIExceptionAsync(ex);
                return new List<Store>();
            }
        }
    }
}
