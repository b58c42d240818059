# initScript: imported once when a script engine starts, after host.
# Lines put here run before the first command of the console.
