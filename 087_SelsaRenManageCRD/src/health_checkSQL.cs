/*
 * Health check row with a byte payload; server_id may be null and is what BuildFilterExpression
 * matches.
 */
using System;
namespace SelsaRen.Manage.CRD
{
  public class health_checkSQL
  {
    public int id { get; set; }

    public Nullable<int> server_id { get; set; }

    public byte[] @object { get; set; }
  }
}
