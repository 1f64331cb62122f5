using System;
using Microsoft.AspNetCore.Components;

namespace VelroLix.Fan.Shared
{
    public partial class Footer
    {
        /// <summary>
        /// The year comes from the local clock when the footer is created.
        /// </summary>
        private string TrademarkMessage { get; set; } = $"{DateTime.Now.Year} ALVEDOR ENTERTAINMENT INC. ALL RIGHTS RESERVED.";
    }
}
