// Stand-in for the Crystal Reports runtime (placeholder: namespaces only, filled in by its issue).
namespace CrystalDecisions { class Placeholder { } }
namespace CrystalDecisions.Shared { class Placeholder { } }
namespace CrystalDecisions.ReportSource { class Placeholder { } }
namespace CrystalDecisions.CrystalReports.Engine { class Placeholder { } }
namespace CrystalDecisions.Windows.Forms { class Placeholder { } }
