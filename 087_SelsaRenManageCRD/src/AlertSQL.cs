namespace SelsaRen.Manage.CRD
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    // This is a class that holds all elements in a row from the AlertSQL table of the CRD database
    public class alertSQL
    {
        // A unique Id of an alert
        public int Id { get; set; }

        // Determines the end result of an action (success or failed)
        public int result { get; set; }

        // Determines the type of an action performed
        public string action { get; set; }

        // The server instance the activity is related to
        public string server_instance { get; set; }

        // The time when the alert is saved into the database
        public DateTime time { get; set; }

        // How long an action lasted
        public int? duration { get; set; }

        // Additional information about the action
        public string message { get; set; }

        // Job Info id of the action is it fail or success
        public int? job_info_id { get; set; }
    }
}
