using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Briveto.Alvonor.Entities
{
    /// <summary>
    /// Who and when created and last updated a row.
    /// </summary>
    public abstract class AuditEntity
    {
        [Column("created_by")] public int CreatedBy { get; set; }
        [Column("created_date")] public DateTime CreatedDate { get; set; }
        [Column("updated_by")] public int? UpdatedBy { get; set; }
        [Column("updated_date")] public DateTime? UpdatedDate { get; set; }
    }
}
