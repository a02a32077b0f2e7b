/*
 * Links a user Guid to a chosen Theme value.
 */
using SelsaRen.Monitor.Shared.Classes;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Color
{
    public class ColorThemeModel
    {
        public Guid UserId { get; set; }
        public Theme ThemeId { get; set; }
    }
}
