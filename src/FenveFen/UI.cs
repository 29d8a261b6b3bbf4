// The namespace that LaboratoryController, LaserAttak and TableWithMicroscope import; it holds no
// types that they use.
namespace FenveFen.UI
{
}
