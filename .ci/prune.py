#!/usr/bin/env python3
"""Rewrites Game/NotYetCompiling.props: builds Game with every source file, and leaves out
the files that have errors, again and again, until the rest compiles. Used by a developer
when files join the build; CI doesn't run it."""
import os, re, subprocess, sys

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
PROPS = os.path.join(ROOT, "Game", "NotYetCompiling.props")
ART = sys.argv[1] if len(sys.argv) > 1 else "/tmp/prune/art"
ERR = re.compile(r"^(.*?\.cs)\(\d+,\d+\): error (CS\d+)")


def write(excluded):
    rows = "".join('    <Compile Remove="%s" />\n' % p for p in sorted(excluded))
    with open(PROPS, "w") as f:
        f.write("<Project>\n  <!-- Files that don't compile yet. This list only shrinks. -->\n"
                "  <ItemGroup>\n%s  </ItemGroup>\n</Project>\n" % rows)


def build():
    out = subprocess.run(["dotnet", "build", "Game/Game.csproj", "--artifacts-path", ART,
                          "-p:UseSharedCompilation=false", "-clp:ErrorsOnly"], cwd=ROOT,
                         capture_output=True, text=True).stdout
    files, other = set(), []
    for line in out.splitlines():
        m = ERR.match(line.strip())
        if not m:
            if " error " in line:
                other.append(line)
            continue
        path = os.path.relpath(os.path.abspath(os.path.join(ROOT, "Game", m.group(1))), ROOT)
        if path.startswith(("001_AssetsEntities/", "002_Assets/", "stubs/InGame/")):
            files.add("../" + path)
        else:
            other.append(line)
    return files, other


def main():
    excluded = set()
    if "--keep" in sys.argv and os.path.exists(PROPS):
        excluded = set(re.findall(r'Remove="([^"]+)"', open(PROPS).read()))
    write(excluded)
    while True:
        files, other = build()
        if other and not files:
            print("\n".join(sorted(set(other))[:50]))
            sys.exit(1)
        if not files:
            break
        excluded |= files
        print("left out %d more, %d in all" % (len(files), len(excluded)), flush=True)
        write(excluded)
    print("compiles with %d files left out" % len(excluded))


main()
