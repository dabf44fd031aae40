// Namespaces that some scripts import and that hold nothing.
namespace Network { }
namespace unity_testing { }
